/*
 * Presents the target scans defined for the current project and lets the user select one, delete
 * it after a yes/no confirmation, edit it on a pushed panel, or continue by popping the panel
 * stack. The list is passed in or starts empty, and the point names are loaded once from the scan
 * store. When an edit completes, the list is rebuilt from the editor's results and the earlier
 * selection is found again by id.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    public class DefinedTargetScansViewModel : ViewModelBase
    {
        public DefinedTargetScansViewModel(IViewContext context, ObservableCollection<TargetScanListItem> definedTargetScans = null) : base(context)
        {
            DefinedTargetScans = definedTargetScans ?? new ObservableCollection<TargetScanListItem>();

            // Duplicate names are removed and the rest sorted, so point names "B", "A", "B" give
            // "A", "B".
            PointNames = new ObservableCollection<string>(
                ScanStore.GetPoints(CurrentProject.Id).Select(e => e.Name).Distinct().OrderBy(e => e));
        }

        private ObservableCollection<TargetScanListItem> definedTargetScans;

        private ObservableCollection<string> pointNames;
        private TargetScanListItem selectedTargetScan;

        public virtual TargetScanListItem SelectedTargetScan
        {
            get { return selectedTargetScan; }
            set { selectedTargetScan = value; }
        }

        public virtual ObservableCollection<TargetScanListItem> DefinedTargetScans
        {
            get { return definedTargetScans; }
            protected set { definedTargetScans = value; }
        }

        public virtual ListCollectionView SortableTargetScans
        {
            // A new view is built on each read, so sorting applied to one view is not kept by the
            // next read.
            get { return new ListCollectionView(DefinedTargetScans); }
        }

        public ObservableCollection<string> PointNames
        {
            get { return pointNames; }
            protected set
            {
                // Assigning the same collection again is a reference match, so no change
                // notification is raised.
                if (value == pointNames)
                {
                    return;
                }
                pointNames = value;
                OnPropertyChanged("PointNames");
            }
        }

        public virtual bool OnCanDelete()
        {
            return SelectedTargetScan != null;
        }

        public virtual void OnDelete()
        {
            if (!OnCanDelete())
            {
                return;
            }

            // Removal waits for a yes answer, and selection then moves to the first remaining
            // item, or null once the list is empty.
            Action yes = () =>
            {
                DefinedTargetScans.Remove(SelectedTargetScan);
                SelectedTargetScan = DefinedTargetScans.FirstOrDefault();
            };


            // The target's id fills the {0} placeholder, and a no answer does nothing.
            MessageBoxYesNo("Confirmation", "Do you really want to delete the target {0}?", yes, null, SelectedTargetScan.Target.Id);
        }

        public virtual bool OnCanCont()
        {
            return true;
        }

        public virtual void OnCont()
        {
            PanelStack.Pop();
        }

        public virtual bool OnCanEdit()
        {
            return SelectedTargetScan != null;
        }

        public virtual void OnEdit()
        {
            if (!OnCanEdit())
            {
                return;
            }

            var vm = new EditTargetDefinitionVM(Context, DefinedTargetScans.Select(e => e.Value), SelectedTargetScan.Value, PointNames);

            PanelStack.Push(vm, () => OnEditTargetScanCompleted(vm));
        }

        protected virtual void OnEditTargetScanCompleted(EditTargetDefinitionVM vm)
        {
            // The id is read before the list is replaced, so the selection can be matched in the
            // rebuilt items.
            var selectedTargetScanId = vm.SelectedTargetScan().Id;
            DefinedTargetScans = new ObservableCollection<TargetScanListItem>(vm.DefinedTargetScans.Select(e => new TargetScanListItem(Configuration, e)));
            SelectedTargetScan = DefinedTargetScans.FirstOrDefault(e => e.Value.Id == selectedTargetScanId);

            // If the earlier id is gone from a non-empty list, the first item is chosen instead.
            if (DefinedTargetScans.Any() && SelectedTargetScan == null)
            {
                SelectedTargetScan = DefinedTargetScans.First();
            }
        }
    }
}
