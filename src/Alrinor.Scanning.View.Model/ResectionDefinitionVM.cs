/*
 * Drives the definition of a resection station setup. The constructor builds a station point and
 * calls Init, which chooses the backsight project. It then adds a setup to the current project
 * according to Method and registers it with the scan control. Targets come in three ways: picked
 * from a target map, picked from the selected point, or added as custom vectors computed against
 * the last successful resection setup. Execution needs at least two targets and a ready sensor,
 * and the 4P and 6P commands set ToUseOnExecute before running the shared execute path. A kept,
 * successful resection result is stored as the reference setup, which unlocks adding targets and
 * the "TargetDefAddTarget" tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.View.Infrastructure;
using TargetPickSource = Alrinor.Scanning.View.Model.TargetPickSource;


namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Class for Resection
    /// </summary>
    public class ResectionDefinitionVM : SetupDefinitonVM, IBackSightProject, IBacksightEditCheck
    {
        #region Nested Types

        /// <summary>
        /// Wraps one BacksightTargetItem for display and looks up its scan result in the parent's
        /// DefinedTargetScans on every access, so the displayed state follows the current list.
        /// </summary>
        protected class TargetScanView : ITargetScanView, ITargetScanViewVM, ITargetScanViewXml
        {
            #region Fields

            private readonly ResectionDefinitionVM m_ParentVM;
            /// <summary>
            /// When not null, this fixed name is shown instead of the target Id.
            /// </summary>
            private readonly string m_ConstName;

            #endregion

            #region Properties

            #region ITargetScanViewXml Member

            public BacksightTargetItem GetTargetSelected { get; set; }

            public bool UseConstname { get; set; }

            #endregion

            #region ITargetScanViewVM Member

            public string NameXaml
            {
                get
                {
                    if (!UseConstname) return GetTargetSelected.Target.Id;
                    return m_ConstName;
                }
            }

            public string TypeName
            {
                get { return GetTargetSelected.Target.TypeName; }
            }

            public double TargetHeight
            {
                get { return GetTargetSelected.Target.Height; }
            }

            /// <summary>
            /// Maps the lookup to three states: no scan entry gives NotScanned, an entry with a
            /// measured center gives MeasurementSucceeded, and anything else gives
            /// MeasuredCenterMissing.
            /// </summary>
            public TargetScanResultState MeasuredCenter
            {
                get
                {
                    var measurement = GetTargetScanResult;

                    if (measurement == null) return TargetScanResultState.NotScanned;

                    if (measurement.MeasuredCenter != null)
                        return TargetScanResultState.MeasurementSucceeded;

                    return TargetScanResultState.MeasuredCenterMissing;
                }
            }

            public TargetScanResult GetTargetScanResult
            {
                get
                {
                    // Matches by PickId; SingleOrDefault throws if two definitions share the same
                    // PickId.
                    var targetScan = m_ParentVM.DefinedTargetScans.SingleOrDefault(e => e.PickId == GetTargetSelected.PickId);

                    return targetScan == null ? null : targetScan.Result;
                }
            }

            #endregion

            #endregion

            #region Methods

            public TargetScanView(BacksightTargetItem ts, ResectionDefinitionVM parent, string constName)
            {
                m_ParentVM = parent; GetTargetSelected = ts;
                // The constant name is used exactly when one was supplied; MakeTargetScanViewItem
                // passes null, so its items show the target Id.
                m_ConstName = constName; UseConstname = ((m_ConstName != null));
            }

            #endregion
        }

        #endregion

        protected override SetupResultVM GetResultVM(IViewContext context)
        {
            return new ResectionResultVM(context);
        }

        #region Fields

        /// <summary>
        /// Set once the user confirms discarding changes, so the follow-up Pop in OnPopPanel is not
        /// asked again.
        /// </summary>
        private bool m_CommandCanceled;

        /// <summary>
        /// Last kept, successful 4- or 6-parameter resection setup; null until one exists. It gates
        /// adding targets and is the reference frame for CreateVector and the target map.
        /// </summary>
        private Setup m_LastResectionReferenceSetup;

        /// <summary>
        /// Calculation method chosen by the 4P or 6P command and read by
        /// GetSetupCalculationActivity.
        /// </summary>
        protected SetupMethod ToUseOnExecute;

        /// <summary>
        /// Cleared while the selected point coincides with an existing target, which blocks
        /// OnCanPickTarget.
        /// </summary>
        private bool m_CanChangeToolBar = true;

        private readonly List<Vector> m_CustomTargets = new List<Vector>();

        #endregion

        #region Methods

        protected virtual ITargetScanView MakeTargetScanViewItem(BacksightTargetItem ts)
        {
            return new TargetScanView(ts, this, null);
        }

        /// <summary>
        /// Public entry point that defaults the method to InstrumentResection.
        /// </summary>
        public ResectionDefinitionVM(IViewContext context, IEnumerable<ProjectInfo> projects, string stationName,
            double instrumentHeight)
            : this(context, projects, stationName, instrumentHeight, PreSelectedSetup.InstrumentResection)
        {
        }

        /// <summary>
        /// Prefers the project whose Id matches the configured last-used reference project and
        /// falls back to the current project's entry. BackSightProject stays null if neither
        /// exists, and duplicate Ids make SingleOrDefault throw.
        /// </summary>
        protected override sealed  void Init(PreSelectedSetup method, IEnumerable<ProjectInfo> projects, Point stationPoint, double instrumentHeight)
        {
            base.Init(method,projects, stationPoint, instrumentHeight);

            var firstOrDefault = Projects.SingleOrDefault(e => e.Id == Configuration.ResectionLastUsedReferenceProject 
            );
            BackSightProject = (firstOrDefault ?? Projects.FirstOrDefault(e => e.Id == CurrentProject.Id));
        }

        protected ResectionDefinitionVM(IViewContext context, IEnumerable<ProjectInfo> projects, string stationName,
            double instrumentHeight, PreSelectedSetup method) : base(context)
        {
            var environment = context.Environment;

            // The station starts with zero coordinates and an unknown coordinate type inside the
            // current project.
            var point = new Point(stationName, CurrentProject.Id, CoordinateType.Unknown, 0, 0, 0, "", "");

            Init(method, projects, point, instrumentHeight);
            // Only Traverse passes the last GPS position; the two instrument resection methods use
            // AddStdSetup instead of a translated method. Any other method throws.
            switch (Method)
            {
                case PreSelectedSetup.Traverse:
                    CurrentSetup = CurrentProject.AddSetup( HlpSet.Trans(Method),
                        StationPoint, environment.SystemInfo.SerialNr,
                        environment.SystemInfo.InstrumentType, environment.SystemInfo.FirmwareNr,
                        environment.ScanControl.GetLastGpsPosition(),
                        InstrumentHeightValue, 0, 0, 0);
                    break;
                case PreSelectedSetup.SetAzimuth:
                case PreSelectedSetup.KnownBacksightsDefinition:
                case PreSelectedSetup.NewManualResection:
                case PreSelectedSetup.NewAutomatedResection:
                    CurrentSetup = CurrentProject.AddSetup( HlpSet.Trans(Method),
                        StationPoint, environment.SystemInfo.SerialNr,
                        environment.SystemInfo.InstrumentType, environment.SystemInfo.FirmwareNr, null,
                        InstrumentHeightValue, 0, 0, 0);
                    break;
                case PreSelectedSetup.InstrumentResection:
                case PreSelectedSetup.AutoInstrumentResection:
                    CurrentSetup = CurrentProject.AddStdSetup( StationPoint,
                        environment.SystemInfo.SerialNr,
                        environment.SystemInfo.InstrumentType, environment.SystemInfo.FirmwareNr, null,
                        InstrumentHeightValue, 0, 0, 0);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The new setup must be current in the scan control before scanning or editing uses
            // ScanControl.GetCurrentSetup.
            ScanControl.SetCurrentSetup(CurrentSetup);
            PropertyChanged += VmPropertyChanged;
        }


        /// <summary>
        /// Reacts only to TabName changes. The first switch ignores unrelated tabs, and the second
        /// sets the toolbar: TargetList gives 1, and the target definition tabs give 2 if a target
        /// can be added, else 0.
        /// </summary>
        void VmPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "TabName") return;

            switch (TabName)
            {
                case ("TargetDef"): case ("TargetDefAddTarget"): case ("TargetList"):
                    break;
                default:
                    return;
            }
            switch (TabName)
            {
                case ("TargetList"): ToolBarNr = 1; return;
                case ("TargetDef"): case ("TargetDefAddTarget"):
                    // OnCanAddTarget also refreshes CanAddTarget as a side effect.
                    ToolBarNr = OnCanAddTarget() ? 2 : 0; return;
            }
        }

        public override Point SelectedPoint
        {
            get
            {
                return base.SelectedPoint;
            }
            set
            {
                // Re-assigning the same point does nothing, so the status and toolbar flag are not
                // recomputed.
                if (Equals(SelectedPoint, value)) { return; }
                base.SelectedPoint = value;

                if (value == null || DefinedTargetScans == null)
                {
                    StatusText = String.Empty;
                    return;
                }

                // Compares the new point with every target whose control point has a different
                // name. Example: selected at (10, 0, 0) and an existing target at (10.05, 0, 0)
                // give a distance of 0.05, which is below 0.1, so the warning shows and picking is
                // blocked. A point with the same name skips this check and reaches the overwrite
                // prompt in OnPickTarget instead.
                foreach (var item in DefinedTargetScans)
                {
                    if (item.ControlPoint != null && SelectedPoint.Name != item.ControlPoint.Name)
                    {
                        var coordinate = SelectedPoint.CurrentCoordinate - item.ControlPoint.CurrentCoordinate;

                        if (coordinate.Distance < 0.1)
                        {
                            StatusText = StringTable.Translate("A target with the same coordinates already exists");
                            m_CanChangeToolBar = false;
                            return;
                        }
                    }
                }

                StatusText = String.Empty;
                m_CanChangeToolBar = true;
            }
        }

        public override bool OnCanPickTarget()
        {
            if (IsExecutingCommand) return false;

            return m_CanChangeToolBar && base.OnCanPickTarget();
        }

        public override void OnPickTarget()
        {
            // The target map picker gets a Target built from the current name, type and height. It
            // uses the reference setup and falls back to CurrentSetup, and its result is applied
            // only on save.
            switch (TargetPickSource)
            {

                case TargetPickSource.TargetMap:
                    {
                        var target = new Target(TargetName, TargetTypeH.Name, TargetTypeH.FitType, TargetTypeH.Diameter,TargetHeight, TargetTypeH.TargetOffset);

                        var t = new PickTargetsFromTargetMapViewModel(Context, m_LastResectionReferenceSetup??CurrentSetup,DefinedTargetScans, BacksightPoints, target);

                        Action onSave = () => OnTargetMapSave(t);


                        PanelStack.Push(t,onSave);

                        return;
                    }
                    default:
                    {
                        // Check if the Selected point alread is added to the TargetScanList this overwrite the old one
                        if (SelectedPoint != null && DefinedTargetScans.Any(item => item.Target.Id == SelectedPoint.Name))
                        {
                            // Answering yes continues the normal pick and overwrites the target;
                            // answering no leaves the list unchanged.
                            MessageBoxYesNo("Confirmation",
                                 "Selected target {0} already in Target List. Do you want to overwrite the existing target?",
                                 OnBasePointPicked, delegate { }, SelectedPoint.Name);
                            return;
                        }

                        OnBasePointPicked();
                        break;
                    }
            }
        }

        private void OnBasePointPicked()
        {
           // Clears any duplicate-coordinate warning before the base pick runs.
           StatusText = null;
            base.OnPickTarget();
        }

        /// <summary>
        /// Makes sure each picked control point exists as a point, then replaces the whole target
        /// list with the picker's list.
        /// </summary>
        private void OnTargetMapSave(PickTargetsFromTargetMapViewModel arg)
        {
            foreach (var targetScanDefinition in arg.DefinedTargetScans)
            {
                TakeOrInsertPoint(targetScanDefinition.ControlPoint, delegate  { });
            }
            DefinedTargetScans = arg.DefinedTargetScans;
        }


        #region Setups Handling

        #region Commands

        /// <summary>
        /// Only the two instrument resection methods can execute, and only with at least two
        /// targets and a sensor that is ready without error.
        /// </summary>
        public override bool OnCanExecuteSetup()
        {
            switch (Method)
            {
                case(PreSelectedSetup.InstrumentResection):
                case(PreSelectedSetup.AutoInstrumentResection):
                    if (DefinedTargetScans.Count < 2) return false;
                    break;
                default:
                    return false;
            }

            return ScannerState.CheckFlagAndNoError(ScanControlState.SensorReady);
        }

        public void OnExecuteSetup4P()
        {
            if (!OnCanExecuteSetup4P()) return;
            ToUseOnExecute = SetupMethod.Resection;
            OnExecuteSetup();
        }


        public void OnExecuteSetup6P()
        {
            if (!OnCanExecuteSetup6P()) return;
            ToUseOnExecute = SetupMethod.Resection6Parameter;
            OnExecuteSetup();
        }

        #endregion

        /// <summary>
        /// Passes every backsight definition and, as pre-scans, only the targets already scanned.
        /// </summary>
        protected override CalculateSetup GetSetupCalculationActivity()
        {
            var calcActivity = new CalculateSetup(ToUseOnExecute, DefinedTargetScans.BacksightDefinitions,  0)
                                   {
                                       PreTargetScan = DefinedTargetScans.AllScanned().ToArray()
                                   };

            return calcActivity;
        }

        /// <summary>
        /// Counts targets not flagged MeasuredCenterMissing, so unscanned targets count too.
        /// Example: three targets with one missing center give nGood = 2, which allows 4P but not
        /// 6P.
        /// </summary>
        public bool OnCanExecuteSetup4P()
        {
            if (IsExecutingCommand) return false;

            int nGood = DefinedTargetScans.Count(item => item.MeasuredCenter != TargetScanResultState.MeasuredCenterMissing);

            return nGood >= 2 && OnCanExecuteSetup();
        }

        public bool OnCanExecuteSetup6P()
        {
            if (IsExecutingCommand) return false;

            int nGood = DefinedTargetScans.Count(item => item.MeasuredCenter != TargetScanResultState.MeasuredCenterMissing);

            return nGood >= 3 && OnCanExecuteSetup();
        }

        #endregion

        #region Add Target

        /// <summary>
        /// OnCanAddTarget guarantees a reference setup and a selected point, both of which
        /// AddNewTarget needs.
        /// </summary>
        public void OnAddTarget()
        {
            if (!OnCanAddTarget()) return;

            TakeOrInsertPoint(SelectedPoint, AddNewTarget);
        }


        /// <summary>
        /// Computes the target vector in the reference setup's frame, keeps it in m_CustomTargets
        /// and reports it as a picked target.
        /// </summary>
        private void AddNewTarget(Point pt)
        {
            var calculateTargetVector = CreateVector(pt.CurrentCoordinate, TargetHeight, TargetType.TargetOffset,
                                                     m_LastResectionReferenceSetup);

            m_CustomTargets.Add(calculateTargetVector);

            OnTargetPickedCompleted(pt.Name, pt, calculateTargetVector, false);
        }

        #endregion

        /// <summary>
        /// Outside the Unknown state, popping is left to the base class. Otherwise the pop goes
        /// through if the user has already confirmed or there are no targets. If not, the pop is
        /// refused and a prompt appears, and answering yes pops again with m_CommandCanceled set so
        /// it passes.
        /// </summary>
        public override void OnPopPanel(ref bool refusePopping)
        {
            if (State != SetupDefinitonVmState.Unknown)
            {
                base.OnPopPanel(ref refusePopping);
                return;
            }

            if (m_CommandCanceled) { return; }

            if (!DefinedTargetScans.Any()) return;

            Action yes = delegate
                             {
                                 m_CommandCanceled = true;
                                 PanelStack.Pop();
                             };
            MessageBoxYesNo("Changes will be discarded.", "Do you really want to continue?", yes, null);
            refusePopping = true;
        }

        #region CanEdit

        /// <summary>
        /// The name can be edited only while the target has not been scanned (ScannedId is the
        /// empty Guid). Height and type are always editable.
        /// </summary>
        public virtual IEditAllow CanEdit(BacksightTargetItem targetScan)
        {
            bool nameEdit = targetScan != null && targetScan.ScannedId == Guid.Empty;
            IEditAllow allowAll = new ResectionEditAllow
            {
                NameEdit = nameEdit            };
            return allowAll;
        }


        protected struct ResectionEditAllow : IEditAllow
        {
            public bool HeightEdit {
                get { return true; }
            }

            public bool TargetTypeEdit {
                get { return true; }
            }

            public bool NameEdit { get; set; }
        
            public bool AllEdit 
            {
                get { return false; }
            }

            public bool AnnyEdit {
                get { return true; }
            }
        }

        #endregion

        #region Edit

        public override bool OnCanEdit()
        {
            var allEdit = CanEdit(SelectedTarget);
            return base.OnCanEdit() && allEdit.AnnyEdit;
        }

        public override void OnEdit()
        {
            if (!OnCanEdit()) return;

         
            StaticEdit(DefinedTargetScans, SelectedTarget);
        }

        /// <summary>
        /// Offers as new names only the point names not already used by a target, compared
        /// case-insensitively.
        /// </summary>
        public void StaticEdit(IEnumerable<BacksightTargetItem> editedTargetScanDefinitions, BacksightTargetItem selectedTarget)
        {
            List<TargetType> availableTargetTypes = Configuration.GetTargetTypes();

            // Reuses the sequence if it is already an array, so it is enumerated once.
            var definitions = editedTargetScanDefinitions as BacksightTargetItem[] ?? editedTargetScanDefinitions.ToArray();
            IEnumerable<string> usedNames = definitions.Select(item => item.Name);
            IEnumerable<string> givenNames = PointNames.Except(usedNames, StringComparer.InvariantCultureIgnoreCase);
            var editItems = new EditList(this, definitions, availableTargetTypes, OnSaveItem);
            EditTargetDefinitionAdvancedVM vm = new EditTargetDefinitionAdvancedVM(Context, editItems, editItems.GetItem(selectedTarget), givenNames);
            PanelStack.Push(vm, null);
        }

        /// <summary>
        /// Keeps the old diameter and replaces the rest of the target from the edit item. After a
        /// rename, the control point is re-linked to the backsight point with the new name, or null
        /// if none matches.
        /// </summary>
        protected virtual void OnSaveItem(IEditItem item, BacksightTargetItem targetSelected)
        {
            var diameter = targetSelected.Value.Target.Diameter;

            var oldName = targetSelected.Value.Target.Id;
            if (!oldName.Equals(item.Name, StringComparison.InvariantCultureIgnoreCase))
            {
                targetSelected.Rename(item.Name);
                targetSelected.ControlPoint = BacksightPoints.FirstOrDefault(s => s.Name.Equals(item.Name));
            }

            var oldResult = targetSelected.Result;

            var target = new Target(item.Name, item.TargetType.Name, item.TargetType.FitType, diameter, item.Height,item.TargetType.TargetOffset);

            targetSelected.Value.Target = target;

            // A previous result without a measured center whose target type changed is discarded.
            // Any other previous result keeps its measurement and gets the new total height.
            if (oldResult != null)
            {
                if (oldResult.MeasuredCenter == null && oldResult.Target.TypeName != item.TargetType.Name)
                {
                    targetSelected.UnScan(ScanStore);
                    return;
                }
                oldResult.ChangeTargetHeight(ScanControl.GetCurrentSetup(), target.TotalHeight);
            }
        }

        public bool CanStaticEdit (BacksightTargetItem selected)
        {
            return selected != null;
        }

        #endregion 

        #region TabName Methods

        protected override void GetTabNameAddTarget()
        {
            // The add-target tab appears only once a reference resection exists.
            TabName = m_LastResectionReferenceSetup != null ? "TargetDefAddTarget" : "TargetDef";
        }


        /// <summary>
        /// Transforms the coordinate with the setup and adjusts its height. Example: Z = 100,
        /// target height 1.5, offset 0.02 and HeightOverPoint 1.6 give 100 + 1.5 + 0.02 - 1.6 =
        /// 99.92.
        /// </summary>
        private Vector CreateVector(Coordinate c, double targetHeight, double targetOffset, Setup setup)
        {
            var transformedCoordinate = setup.Transform(c);

            var result = Vector.FromXYZ(transformedCoordinate.X,
                transformedCoordinate.Y,
                transformedCoordinate.Z + targetHeight + targetOffset - setup.HeightOverPoint);

            Trace.TraceInformation("Vector: {0}", result);
            return result;
        }

        #endregion

        #region Toolbar

        private bool m_CanAddTarget;

        public bool CanAddTarget
        {
            get { return m_CanAddTarget; }
            // Raises PropertyChanged only when the value actually changes.
            set
            {
                if (m_CanAddTarget == value) return;
                m_CanAddTarget = value;
                OnPropertyChanged("CanAddTarget");
            }
        }

        /// <summary>
        /// Updates CanAddTarget from the reference setup as a side effect, but also requires a
        /// selected point before returning true.
        /// </summary>
        public bool OnCanAddTarget()
        {
            CanAddTarget = m_LastResectionReferenceSetup != null;
            return CanAddTarget && SelectedPoint != null
                   ;
        }

        #endregion

        #region Setup Calculate and View

        /// <summary>
        /// Stores the result as the reference setup only when it is a successful 4- or 6-parameter
        /// resection that the user did not discard, and it does so before the base handling runs.
        /// </summary>
        protected override void OnViewResultCompleted(SetupResultVM resultViewModel)
        {
            Setup ownSetup = null;
            if (resultViewModel.Result != null) { ownSetup = resultViewModel.Result.Setup; }

            if (ownSetup != null && resultViewModel.Result.CalculateSetupResultState == CalculateSetupResultState.Successful && (ownSetup.Method == SetupMethod.Resection || ownSetup.Method == SetupMethod.Resection6Parameter))
            {
                if (resultViewModel.State != SetupResultVMState.DiscardSetup)
                    m_LastResectionReferenceSetup = ownSetup;
            }

            base.OnViewResultCompleted(resultViewModel);
        }

        #endregion
        #endregion
    }
}
