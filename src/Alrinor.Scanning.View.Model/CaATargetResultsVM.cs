/*
 * A view model lists target scan results and lets the user add, delete, redo, view or inspect
 * targets, then hands control back through the panel stack. The constructor wraps each incoming
 * result in a list item and selects the first one. It then resets the activity group and sets the
 * title, status text and toolbar from CaACurrState. Each command pairs an OnCanX guard with an OnX
 * action that checks the guard again. Actions that leave the panel set IsContinuing or
 * CaACurrState before popping, and deletion runs only after a yes/no confirmation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    public class CaATargetResultsVM : CaAViewModelBase
    {
        #region Private Fields

        /// <summary>
        /// Unsorted backing list. Results and SortableResults build sorted copies of it on every
        /// read, so edits must go here and be followed by change notifications for both properties.
        /// </summary>
        private ObservableCollection<CaATargetScanResultListItem> caATargetScanResultListItems;
        private CaATargetScanResultListItem selectedResult;
        /// <summary>
        /// Optional check that IsDataCheckSuccesful calls with three null callbacks. When no check
        /// is supplied, the data check counts as failed.
        /// </summary>
        private readonly Func<Action, Action, Action, bool> dataCheckFunction;
        private Setup setup;
        private Point[] pointsInProject;
        private ActivityGroup activityGroup;
        /// <summary>
        /// Becomes true only in OnCont, and in OnRedo when a matching activity member exists, just
        /// before the panel is popped.
        /// </summary>
        private bool isContinuing;

        #endregion Private Fields

        #region Public Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CaATargetResultsVM(IViewContext context, ActivityGroup activityGroup, IEnumerable<CaATargetScanResult> lastTargetScanResults, Setup setup, Point[] pointsInProject, Func<Action, Action, Action, bool> dataCheckFunction = null)
            : base(context)
        {
            // Exceptions thrown while setting up, including the one InitTitle throws for states it
            // does not handle, are traced rather than propagated, and the remaining steps are
            // skipped.
            try
            {
                this.dataCheckFunction = dataCheckFunction;

                // A null result sequence gives an empty list, so the counting helpers and Results
                // always work on a collection.
                caATargetScanResultListItems = lastTargetScanResults != null ? new ObservableCollection<CaATargetScanResultListItem>(lastTargetScanResults.Select(arg => new CaATargetScanResultListItem(Configuration, arg))) : new ObservableCollection<CaATargetScanResultListItem>();

                // When the list is empty the selection is null, so the delete, view, redo and
                // show-info guards all return false.
                SelectedResult = caATargetScanResultListItems.FirstOrDefault();

                PointsInProject = pointsInProject;
                ActivityGroup = activityGroup;
                Setup = setup;
                InitTitle(CaACurrState);

                if (activityGroup != null)
                {
                    // The group is reset every time this panel is built, before OnRedo can flag
                    // any of its members.
                    activityGroup.Reset();
                }

                // Both the status text and the toolbar are computed here. After a deletion only
                // RefreshStatusBar runs again.
                RefreshStatusBar();
                ManageBottomBar();
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        #endregion Public Constructors

        #region Public Properties

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanCont()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCont()
        {
            try
            {
                if (!OnCanCont())
                {
                    return;
                }

                // The flag is raised before the pop, so it can be read once this panel is gone.
                IsContinuing = true;

                PanelStack.Pop();
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanAdd()
        {
            return this.CaACurrState == CaAState.S1SelectTargets || this.CaACurrState == CaAState.S1ScanningTargets || this.CaACurrState == CaAState.S1RescanningHeTargets;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnAdd()
        {
            try
            {
                if (!OnCanAdd())
                {
                    return;
                }

                // Setting the state to target selection before popping is the same step OnPopPanel
                // takes when cancelling.
                this.CaACurrState = CaAState.S1SelectTargets;

                PanelStack.Pop();
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanDelete()
        {
            // Any selected result whose scan state is not MeasurementSucceeded can be deleted in
            // every state.
            if (IsGeneratedTargetSelected())
            {
                return true;
            }

            // With no selection, or nothing matching either check, there is nothing to delete.
            if (!IsRedoTargetSelected() && !IsMeasuredTargetSelected())
            {
                return false;
            }

            int itemsCount = TotalMeasuredCount();
            int measuredItemsCount = MeasuredCount();
            int redoItemsCount = RedoCount();

            bool redoIsSelected = this.IsRedoTargetSelected();
            bool measuredIsSelected = this.IsMeasuredTargetSelected();
            bool anyThisGenerated = this.IsAnyThisTargetGenerated();

            // Worked example for the two guarded states: with 7 succeeded results, 6 of them with
            // plain ids, a selected plain-id target can be deleted if no listed id starts with its
            // id plus an underscore. A selected underscored target instead needs more than one
            // underscored id in the list.
            switch (this.CaACurrState)
            {
                case CaAState.S1RescanningHeTargets:
                case CaAState.S2ScanningRemainingTargets:
                    return itemsCount > 6 && !anyThisGenerated
                        && ((measuredIsSelected && measuredItemsCount > 5) || (redoIsSelected && redoItemsCount > 1));
                case CaAState.S2ScanningResectionTargets:
                // Other states, S2ScanningResectionTargets among them, impose no count limit.
                default:
                    return true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDelete()
        {
            try
            {
                if (!OnCanDelete())
                {
                    return;
                }

                // The deletion runs only from the Yes callback of the confirmation. Answering No
                // leaves everything unchanged.
                Action onYes = () =>
                {
                    // The project point is matched by name against the selected target id and
                    // looked up before the result is deleted.
                    Point point = this.ScanStore.GetPoints(this.CurrentProject.Id).FirstOrDefault(iter => iter.Name == this.SelectedResult.Target.Id);

                    this.ScanStore.DeleteResult(this.SelectedResult.Value);
                    if (point != null)
                    {
                        this.ScanStore.DeletePoint(point, true);
                    }

                    // Here the activity member is matched by result name, whereas OnRedo matches
                    // member names against the target id.
                    ActivityGroupMember activity = this.ActivityGroup != null ? this.ActivityGroup.Members.FirstOrDefault(iter => iter.Name == this.SelectedResult.Value.Name) : null;

                    if (activity != null)
                    {
                        Alrinor.Scanning.Data.Activity obtainedActivity = activity.Activity;
                        this.ActivityGroup.Remove(obtainedActivity);
                    }

                    // Removing from the backing list and raising both notifications lets bindings
                    // rebuild their sorted copies. Clearing the selection then disables the
                    // selection-based commands, and the status text is recomputed from the new
                    // counts.
                    this.caATargetScanResultListItems.Remove(this.SelectedResult);
                    this.OnPropertyChanged("Results");
                    this.OnPropertyChanged("SortableResults");
                    this.SelectedResult = null;
                    this.RefreshStatusBar();
                };

                // The target name fills the {0} placeholder of the message.
                MessageBoxYesNo("Confirmation", "Do you really want to delete the target {0}?", onYes, null, SelectedResult.Value.Name);
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanViewTargetScan()
        {
            // Viewing checks Value.State for Success, which is a different property from the
            // TargetScanResultState used by the other guards.
            return (this.SelectedResult != null) && (this.SelectedResult.Value.State == ResultState.Success);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnViewTargetScan()
        {
            try
            {
                if (!OnCanViewTargetScan())
                {
                    return;
                }

                // The viewer gets all results in name order plus the current one. When it is
                // popped, the callback reselects the item whose result id matches the viewer's
                // last selection, or null if none matches.
                TargetViewerVM viewModel = new TargetViewerVM(this.Context, this.Results.Select(x => x.Value), this.SelectedResult.Value);
                this.PanelStack.Push(viewModel, () => this.SelectedResult = this.caATargetScanResultListItems.FirstOrDefault(e => e.Value.Id == viewModel.SelectedResult.Id));
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanRedo()
        {
            return !(this.SelectedResult == null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRedo()
        {
            try
            {
                if (!OnCanRedo())
                {
                    return;
                }

                // If no member matches the target id, the panel is still popped, but no redo is
                // flagged and IsContinuing stays false.
                ActivityGroupMember activity = this.ActivityGroup.Members.FirstOrDefault(iter => iter.Name == this.SelectedResult.Target.Id);
                if (activity != null)
                {
                    activity.Redo = true;
                    IsContinuing = true;
                }
                
                this.PanelStack.Pop();
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanShowInfo()
        {
            // Results builds a new sorted copy on each call, so this guard copies the whole list
            // every time it runs.
            return Results.Count > 0 && this.SelectedResult != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnShowInfo()
        {
            if (!OnCanShowInfo())
            {
                return;
            }

            // The setup comes from the selected result's own project and setup ids, not from the
            // Setup property.
            Project project = this.ScanStore.GetProject(this.SelectedResult.Value.ProjectId);
            Setup setup1 = project.Setups.FirstOrDefault(position => position.Id == this.SelectedResult.Value.SetupId);
            TargetInfoViewerVM viewModel = new TargetInfoViewerVM(this.Context, setup1, this.Results, this.SelectedResult);
            // After the info viewer is popped, the selection follows that viewer's SelectedItem.
            this.PanelStack.Push(viewModel, () => { InitSelectedResult(viewModel); });
        }

        public ObservableCollection<CaATargetScanResultListItem> Results
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Each read returns a new collection ordered by result name, for example B, A, C
                // becomes A, B, C. Changes made to the returned collection do not reach the
                // backing list.
                return caATargetScanResultListItems != null ? new ObservableCollection<CaATargetScanResultListItem>(caATargetScanResultListItems.OrderBy(position => position.Value.Name)) : null;
            }
        }

        public ListCollectionView SortableResults
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A fresh view over a fresh sorted copy is created on each read, which is why a
                // deletion raises a change for this property too.
                return new ListCollectionView(Results);
            }
        }

        public Setup Setup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return setup;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                setup = value;
            }
        }

        public Point[] PointsInProject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return pointsInProject;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                pointsInProject = value;
            }
        }

        public ActivityGroup ActivityGroup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return activityGroup;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                activityGroup = value;
            }
        }

        public bool IsContinuing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isContinuing;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                isContinuing = value;
            }
        }

        public CaATargetScanResultListItem SelectedResult
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return selectedResult;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Assigning the current item again raises no notification.
                if (selectedResult == value)
                {
                    return;
                }

                selectedResult = value;

                OnPropertyChanged("SelectedResult");
            }
        }

        public bool IsDataCheckSuccesful
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The check runs on every read; nothing caches its result.
                return dataCheckFunction != null && dataCheckFunction(null, null, null);
            }
        }

        #endregion Public Properties

        #region Public Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshStatusBar()
        {
            switch (this.CaACurrState)
            {
                case CaAState.S1RescanningHeTargets:
                    {
                        // In this state fewer than six succeeded results (for example 5) prompts
                        // for more targets. With six or more, the text reports the outcome of the
                        // data check.
                        StatusText = TotalMeasuredCount() < 6 ? StringTable.Translate("Please add more targets!@StatusBar") : (IsDataCheckSuccesful ? StringTable.Translate("Valid measurement configuration@StatusBar") : StringTable.Translate("Unsuitable Measurement Configuration@StatusBar"));
                        break;
                    }

                case CaAState.S2ScanningRemainingTargets:
                    {
                        // Here fewer than six succeeded results leaves the status text empty
                        // instead of prompting.
                        StatusText = TotalMeasuredCount() < 6 ? string.Empty : (IsDataCheckSuccesful ? StringTable.Translate("Configuration allows complete parameter check.@StatusBar") : StringTable.Translate("Configuration allows partial parameter check.@StatusBar"));
                        break;
                    }

                default:
                    StatusText = string.Empty;
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPopPanel(ref bool refusePopping)
        {
            // Cancelling resets the state to target selection before the base class handles the
            // pop. refusePopping is passed on untouched.
            if (IsCanceling)
            {
                this.CaACurrState = CaAState.S1SelectTargets;
            }

            base.OnPopPanel(ref refusePopping);
        }
        #endregion Public Methods

        #region Private Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitTitle(CaAState e)
        {
            switch (e)
            {
                case CaAState.S1ScanningTargets:
                case CaAState.S1RescanningHeTargets:
                    this.Title = StringTable.Translate("Target Results on Station 1@TitleBar");
                    break;

                case CaAState.S2ScanningRemainingTargets:
                case CaAState.S2ScanningResectionTargets:
                    this.Title = StringTable.Translate("Target Results on Station 2@TitleBar");
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitSelectedResult(TargetInfoViewerVM e)
        {
            this.SelectedResult = (CaATargetScanResultListItem)e.SelectedItem;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int TotalMeasuredCount()
        {
            return this.caATargetScanResultListItems.Count(e => e.Value.TargetScanResultState == TargetScanResultState.MeasurementSucceeded);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int MeasuredCount()
        {
            // Ids containing an underscore are left out, so TotalMeasuredCount equals this count
            // plus the succeeded underscored results.
            return caATargetScanResultListItems.Count(e => e.Value.TargetScanResultState == TargetScanResultState.MeasurementSucceeded && !e.Target.Id.Contains("_"));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int RedoCount()
        {
            // Unlike the other two counters, this one ignores the scan state.
            return caATargetScanResultListItems.Count(e => e.Target.Id.Contains("_"));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsRedoTargetSelected()
        {
            return this.SelectedResult != null && this.SelectedResult.Target.Id.Contains("_") && this.SelectedResult.Value.TargetScanResultState == TargetScanResultState.MeasurementSucceeded;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsGeneratedTargetSelected()
        {
            // Any selected result whose scan did not succeed counts here, whatever its id.
            return this.SelectedResult != null && this.SelectedResult.Value.TargetScanResultState != TargetScanResultState.MeasurementSucceeded;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsMeasuredTargetSelected()
        {
            return this.SelectedResult != null && !this.SelectedResult.Target.Id.Contains("_") && this.SelectedResult.Value.TargetScanResultState == TargetScanResultState.MeasurementSucceeded;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsAnyThisTargetGenerated()
        {
            // A selected underscored target skips the search. For a plain id such as T1, the
            // method looks for any listed id starting with T1_.
            if (this.IsRedoTargetSelected())
            {
                return false;
            }

            IEnumerable<CaATargetScanResultListItem> allMeasuredTargets = this.caATargetScanResultListItems.Where(iter => iter.Target.Id.Contains("_"));
            var anyThisMeasured = allMeasuredTargets.Any(iter => iter.Target.Id.StartsWith(this.SelectedResult.Target.Id + "_"));

            return anyThisMeasured;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ManageBottomBar()
        {
            // States starting with S2 select toolbar 1, and every other state selects toolbar 0.
            switch (this.CaACurrState)
            {
                case CaAState.S2ScanningResectionTargets:
                case CaAState.S2ScanningRemainingTargets:
                    {
                        ToolBarNr = 1;
                        break;
                    }

                default:
                    ToolBarNr = 0;
                    break;
            }
        }

        #endregion Private Methods
    }
}
