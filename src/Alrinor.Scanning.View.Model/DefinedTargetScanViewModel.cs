/*
 * Keeps a list of scans for the current target: adding a scan removes any earlier scan with the
 * same target id and appends the new one, and NoOfTargets follows the list's count. The list is
 * shown in a separate panel. When that panel's list comes back with a different count, this view
 * model takes that list and replaces Target with a copy under a fresh unique name. The names to
 * avoid are gathered once at construction, from the project's stored points and the calling view
 * model's scans. Each rename then adds the list's ids to them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    /// <summary>
    /// The ViewModel which handles the logic of storing target scans.
    /// </summary>
    internal class DefinedTargetScanViewModel : ViewModelBase, IDefinedTargetScanViewModel
    {
        private readonly ScanParameter scanParameter;
        private ObservableCollection<TargetScanListItem> definedTargetScans;
        private int noOfTargets;
        /// <summary>
        /// Names a new target id must not clash with. The constructor fills it and
        /// GenerateNewTarget adds to it.
        /// </summary>
        private List<string> pointNamesInProject;
        private Target target;

        public DefinedTargetScanViewModel(DefinedTargetScansViewModel viewModel, ScanParameter scanParameter, Target target)
            : base(viewModel.Context)
        {
            this.scanParameter = scanParameter;
            Target = target;
            DefinedTargetScans = new ObservableCollection<TargetScanListItem>();
            FigureOutPointNamesInProject(viewModel);
        }

        private string TargetIdPrefix
        {
            // Trimmed, so a prefix of only spaces counts as empty and makes GenerateNewTarget
            // return without a new target.
            get { return Configuration.TargetIdPrefix.Trim(); }
        }

        private List<string> PointNamesInProject
        {
            get { return pointNamesInProject; }
            set { pointNamesInProject = value; }
        }

        public ObservableCollection<TargetScanListItem> DefinedTargetScans
        {
            get
            {
                return definedTargetScans;
            }
            set
            {
                if (definedTargetScans == value)
                {
                    return;
                }

                definedTargetScans = value;
                OnPropertyChanged("DefinedTargetScans");
            }
        }

        public int NoOfTargets
        {
            get
            {
                return noOfTargets;
            }
            set
            {
                if (noOfTargets == value)
                {
                    return;
                }

                noOfTargets = value;
                OnPropertyChanged("NoOfTargets");
            }
        }

        public Target Target
        {
            get { return target; }
            private set { target = value; }
        }

        public bool OnCanShowList()
        {
            return DefinedTargetScans.Any();
        }

        public void OnShowList()
        {
            if (!OnCanShowList())
            {
                return;
            }

            var viewModel = new DefinedTargetScansViewModel(Context, DefinedTargetScans);
            // The callback captures this viewModel, so UpdateTargetList later reads the list that
            // this panel holds.
            PanelStack.Push(viewModel, () => UpdateTargetList(viewModel));
        }

        public void AddDefinedTargetScan(Vector globalCartesianPosition)
        {
            // Scans are matched by target id. With scans for A and B, adding another for A gives B
            // then A: the old scan is dropped, the new one goes to the end, and the count stays 2.
            var currentTargetScan =
                DefinedTargetScans.FirstOrDefault(item => item.Target.Id == Target.Id);

            if (currentTargetScan != null)
            {
                DefinedTargetScans.Remove(currentTargetScan);
            }

            var rangeScanMode = GetRangeScanMode();
            // Every scan is recorded on Face1 with the overview range scan mode and the current
            // environmental correction.
            var scan = new TargetScan(Target, Face.Face1, globalCartesianPosition, rangeScanMode, CurrentEnvironmentalCorrection);
            DefinedTargetScans.Add(new TargetScanListItem(Configuration, scan));
            NoOfTargets = DefinedTargetScans.Count;
        }

        private void UpdateTargetList(DefinedTargetScansViewModel viewModel)
        {
            // Only the counts are compared. With 3 scans here and 2 in the panel's list, that list
            // is adopted, NoOfTargets becomes 2 and a new name is made. Equal counts change
            // nothing.
            if (NoOfTargets != viewModel.DefinedTargetScans.Count)
            {
                DefinedTargetScans = viewModel.DefinedTargetScans;
                NoOfTargets = DefinedTargetScans.Count;
                GenerateNewTarget();
            }
        }

        public void GenerateNewTarget()
        {
            if (string.IsNullOrEmpty(TargetIdPrefix))
            {
                return;
            }

            var pointNames = PointNamesInProject;
            // pointNames is the same list object as PointNamesInProject, so these ids stay in it
            // and are added again on later calls.
            pointNames.AddRange(DefinedTargetScans.Select(e => e.Target.Id));

            var name = Naming.GenerateUniqueName(TargetIdPrefix, pointNames);

            // Only the id changes; type, fit, diameter, height and offset are copied from the
            // current target.
            Target = new Target(name, Target.TypeName, Target.FitType, Target.Diameter, Target.Height, Target.Offset);
        }

        private void FigureOutPointNamesInProject(DefinedTargetScansViewModel viewModel)
        {
            PointNamesInProject = new List<string>();
            PointNamesInProject.AddRange(ScanStore.GetPoints(CurrentProject.Id).Select(e => e.Name));

            if (viewModel != null)
            {
                PointNamesInProject.AddRange(viewModel.DefinedTargetScans.Select(e => e.Target.Id));
            }
        }

        public RangeScanMode GetRangeScanMode()
        {
            return scanParameter.OverviewRangeScanMode;
        }
    }
}
