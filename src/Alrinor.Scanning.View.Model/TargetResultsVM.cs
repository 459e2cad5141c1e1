/*
 * Lists the target scan results of one instrument setup and lets the user save them as project
 * points, delete, view or redo them, or re-pick a target direction. The constructor copies the
 * last results, selects the first one, and loads the stored target and range scan results for that
 * item's project and setup from ScanStore. Saving first resolves stored results that clash by
 * target, one confirmation at a time, and then merges result centers into points. Redo and picking
 * set a Redo flag on the matching ActivityGroup member. OnPopPanel uses that flag and SaveResults
 * to decide whether unsaved results are kept or discarded from the store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;

using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;


namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    public class TargetResultsVM : ViewModelBase
    {
        #region Private Member

        /// <summary>
        /// Passed only to the live image pick panel in OnPickTarget.
        /// </summary>
        private readonly ScanParameter _scanParameter;
        
        private TargetScanResultListItem selectedResult;
        private List<TargetScanResult> _resultsInScanStore;
        private ObservableCollection<TargetScanResultListItem> _results;
        private List<TargetScanResult> resultsToDelete = new List<TargetScanResult>();
        private List<RangeScanResult> _rangeScanResults;
        private Point[] _pointsInProject;
        private ActivityGroup _activityGroup;
        /// <summary>
        /// Set only after OnSave has written the points. OnPopPanel reads it so that saved results
        /// are not discarded.
        /// </summary>
        private bool _saveResults;
        #endregion

        #region Constructors

        /// <summary>
        /// The input sequence is copied into a new ObservableCollection. If it is empty,
        /// SelectedResult is null and ResultsInScanStore and RangeScanResults stay null.
        /// </summary>
        public TargetResultsVM(IViewContext context, ScanParameter scanParameter, ActivityGroup activityGroup, IEnumerable<TargetScanResultListItem> lastTargetScanResults, Point[] pointsInProject)
            : base(context)
        {
            Results = new ObservableCollection<TargetScanResultListItem>(lastTargetScanResults);
            SelectedResult = Results.FirstOrDefault();
            PointsInProject = pointsInProject;
            _scanParameter = scanParameter;
            ActivityGroup = activityGroup;
            // Load complete TargetResult 
            if (SelectedResult != null)
            {
                // The store lookup uses the project and setup of the first item only, so all
                // listed results are taken to share them.
                var results = ScanStore.GetResults(SelectedResult.Value.ProjectId, SelectedResult.Value.SetupId);
                // Load old TargetScanResult in ScanStore 
                ResultsInScanStore = results.OfType<TargetScanResult>().ToList();
                // Load RangeScanResult for alternative Target-Data capturing
                RangeScanResults = results.OfType<RangeScanResult>().Where(e => e.State == ResultState.Success && e.NumScannedLines > 0).ToList();
            }
        }

        #endregion
        #region Properties

        /// <summary>
        /// This is null only when Results started empty. In that case OnCanSave is false, so OnSave
        /// never iterates it.
        /// </summary>
        private List<TargetScanResult> ResultsInScanStore
        {
            get { return _resultsInScanStore; }
            set { _resultsInScanStore = value; }
        }
        
        /// <summary>
        /// Target Scan Results
        /// </summary>
        public ObservableCollection<TargetScanResultListItem> Results
        {
            get { return _results; }
            private set { _results = value; }
        }

        /// <summary>
        /// RangeScan Results
        /// </summary>
        public List<RangeScanResult> RangeScanResults
        {
            get { return _rangeScanResults; }
            protected set { _rangeScanResults = value; }
        }

        /// <summary>
        /// Each get builds a new view over Results, so the view shows collection changes but sort
        /// settings do not carry over between gets.
        /// </summary>
        public ListCollectionView SortableResults
        {
            get
            {
                return new ListCollectionView(Results);     // Use a ListCollectionView instead of the observable col... since ObservableCollection is nor sortable
            }

        }

        public Point[] PointsInProject
        {
            get { return _pointsInProject; }
            private set { _pointsInProject = value; }
        }

        /// <summary>
        /// Takes the NavigationActivityGroup to do the re-scanning in OnRedo 
        /// </summary>
        public ActivityGroup ActivityGroup
        {
            get { return _activityGroup; }
            private set { _activityGroup = value; }
        }

        public bool SaveResults
        {
            get { return _saveResults; }
            private set { _saveResults = value; }
        }

        /// <summary>
        /// The currently selected target result
        /// </summary>
        public TargetScanResultListItem SelectedResult
        {
            get { return selectedResult; }
            set
            {
                // Setting the same instance again raises no PropertyChanged.
                if (ReferenceEquals(selectedResult, value))
                    return;

                selectedResult = value;
                OnPropertyChanged("SelectedResult");
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The save action is called when the save button is pushed
        /// </summary>
        public void OnSave()
        {
            if (!OnCanSave())
                return;

            // A listed result with the same target but a different id means this target already
            // has a stored measurement in the setup.
            foreach (TargetScanResult resultInScanStore in ResultsInScanStore)
            {
                var old = Results.FirstOrDefault(e =>
                    e.Value.Id != resultInScanStore.Id &&
                    e.Target.Id == resultInScanStore.Target.Id);

                if (old != null)
                {
                    // Deletes the clashing stored result and then calls OnSave again, so the
                    // remaining clashes are checked one at a time. Because of the return below,
                    // the loop has already ended when this runs, so removing from the list here is
                    // not done during enumeration.
                    Action action = () =>
                    {
                        ScanStore.DeleteResult(resultInScanStore.ProjectId, resultInScanStore.Id);
                        ResultsInScanStore.Remove(resultInScanStore);
                        OnSave();
                    };

                    // If the answer is no, the action is null, nothing is saved and the panel
                    // stays open.
                    MessageBoxYesNo("Warning", "Target {0} already stored in current ScanWorld. Do you want to override the existing target measurement?",
                        action, null, resultInScanStore.Target.Id);
                    return;
                }
            }

            // Holds one Point per target name, so several results for the same target add
            // coordinates to one point.
            var resultsUsed = new List<Point>();
            foreach (var item in Results)
            {
                if (resultsToDelete.Contains(item.Value))
                    ScanStore.Update(item.Value);

                // A point already built in this save takes precedence over a project point. For
                // example, with two results for T1 (centers c1 and c2) and no T1 in the project,
                // the first creates Point T1 with c1 and the second finds it here and adds c2.
                var point = resultsUsed.FirstOrDefault(e => e.Name == item.Target.Id) ?? PointsInProject.FirstOrDefault(e => e.Name == item.Target.Id);
                var coordinate = item.Value.Center;

                // Results without a center add no point.
                if (coordinate == null) continue;

                if (point == null) point = new Point(item.Target.Id, CurrentProject.Id, coordinate);
                else point.AddCoordinate(coordinate);

                if (!resultsUsed.Contains(point))
                    resultsUsed.Add(point);
            }

            // All collected points are written in a single Update call.
            ScanStore.Update(resultsUsed.ToArray());

            // This is set before Pop so that OnPopPanel keeps the results if popping calls it.
            SaveResults = true;

            PanelStack.Pop();
        }

        /// <summary>
        /// Returns if data have to be saved.
        /// </summary>
        /// <returns></returns>
        public bool OnCanSave()
        {
            return Results.Count > 0;
        }

        /// <summary>
        /// The delete action
        /// </summary>
        public void OnDelete()
        {
            if (!OnCanDelete())
                return;

            // The lambda reads SelectedResult when the user confirms, not when the prompt is
            // shown. After deleting, the selection is cleared, so the delete, view and redo checks
            // turn false.
            MessageBoxYesNo("Confirmation", "Do you really want to delete the target {0}?",
                () =>
                    {
                        // Delete Result
                        ScanStore.DeleteResult(SelectedResult.Value);
                        Results.Remove(SelectedResult);
                        SelectedResult = null;
                    }, null, SelectedResult.Value.Name);
        }

        /// <summary>
        /// Returns true if delete is posiible.
        /// </summary>
        /// <returns></returns>
        public bool OnCanDelete()
        {
            return SelectedResult != null;
        }

        /// <summary>
        /// View a target data visually.
        /// </summary>
        public void OnViewTargetScan()
        {
            if (!OnCanViewTargetScan())
                return;

            // The viewer gets every listed result. On return, the selection is matched by id and
            // becomes null if nothing matches.
            var panel = new TargetViewerVM(Context, Results.Select(e => e.Value), SelectedResult.Value);

            PanelStack.Push(panel, () =>
            {
                SelectedResult = Results.FirstOrDefault(e => e.Value.Id == panel.SelectedResult.Id);
            });
        }

        /// <summary>
        /// Returns true if view a target is possible.
        /// </summary>
        /// <returns></returns>
        public bool OnCanViewTargetScan()
        {
            // Only successful results can be viewed.
            return SelectedResult != null && SelectedResult.Value.State == ResultState.Success;
        }

        /// <summary>
        /// Show detail information about a target
        /// </summary>
        public void OnShowInfoTargetResult()
        {
            if (!OnCanShowInfoTargetResult())
                return;

            Project project = ScanStore.GetProject(SelectedResult.Value.ProjectId);
            // This may be null if the project has no setup with that id. It is passed on as is.
            Setup setup = project.Setups.FirstOrDefault(e => e.Id == SelectedResult.Value.SetupId);

            var panel = new TargetInfoViewerVM(Context, setup, Results, SelectedResult);
            PanelStack.Push(panel, () => UpdateSelectedResult(panel));
        }

        /// <summary>
        /// Returns true if information about target result is possible.
        /// </summary>
        /// <returns></returns>
        public bool OnCanShowInfoTargetResult()
        {
            return Results.Count > 0 && SelectedResult != null; 
        }

        /// <summary>
        /// Show distribution image about target results
        /// </summary>
        public void OnViewTargetDistances()
        {
            if (!OnCanViewTargetDistances())
                return;

            // Update the last result data with all scans in the same instrument position.
            var scanResultsInScanStore = ScanStore.GetResults(ScanControl.GetCurrentSetup()).OfType<TargetScanResult>().Where(e => 
                e.State == ResultState.Success && e.TargetScanResultState == TargetScanResultState.MeasurementSucceeded).ToList();
            var lst = Results.ToList();
            foreach (var result in scanResultsInScanStore)
            {
                if (!lst.Any(e => e.Value.Id == result.Id))
                    lst.Add(new TargetScanResultListItem(Configuration, result));
            }
            PanelStack.Push(new TargetDistanceVM(Context, lst.Select(e => e.Value), SelectedResult.Value), null);
        }

        /// <summary>
        /// Returns true if TargetDistances can view.
        /// </summary>
        /// <returns></returns>
        public bool OnCanViewTargetDistances()
        {
            return SelectedResult != null;
        }

        /// <summary>
        /// Redo a measurement by setting the redo flag and navigating back
        /// </summary>
        public void OnRedo()
        {
            if (!OnCanRedo())
                return;

            // If no member has the selected result's activity, nothing is flagged and the panel
            // only pops. A set flag makes OnPopPanel keep the results.
            var group = ActivityGroup.Members.FirstOrDefault(e => e.Activity.Id == SelectedResult.Value.ActivityId);
            if (group != null)
                group.Redo = true;

            PanelStack.Pop();
        }

        /// <summary>
        /// Returns true if target can be redone.
        /// </summary>
        /// <returns></returns>
        public bool OnCanRedo()
        {
            return SelectedResult != null;
        }

        #endregion

        #region Pick Target

        public bool OnCanPickTarget()
        {
            // The last used pick source decides the rule. RedLaser never allows picking, and any
            // value not handled here throws.
            switch (Configuration.LastTargetPickSource)
            {
                case TargetPickSource.VideoImage:
                    return SelectedResult != null;
                case TargetPickSource.Scan:
                    return RangeScanResults != null && SelectedResult != null;
                case TargetPickSource.RedLaser:
                    return false;
                default:
                    throw new InvalidEnumArgumentException("Unknown TargetPickSource");
            }
        }

        public void OnPickTarget()
        {
            if (!OnCanPickTarget())
                return;

            var activity = ScanStore.GetActivity(SelectedResult.Value.ProjectId, SelectedResult.Value.ActivityId);

            var scan = activity as Alrinor.Scanning.Data.TargetScan;
            // The current GuessCenter direction becomes the viewer's start direction. It is null
            // when the activity is not a TargetScan.
            Direction direction = scan != null ? scan.GuessCenter.Direction : null;

            var imageViewerSettings = new ImageViewerSettings
                                          {
                                              AllowMultipleSelection = false,
                                              AllowStartScan = false,
                                              InitialDirection = direction
                                          };

            switch (Configuration.LastTargetPickSource)
            {
                case TargetPickSource.VideoImage:
                    {
                        var panel = new PickVectorFromLiveImageViewModel(Context, _scanParameter, imageViewerSettings);
                        PanelStack.Push(panel, () => UpdateTargetVector(panel));
                        break;
                    }
                case TargetPickSource.Scan:
                    {
                        if (RangeScanResults == null)
                            return;

                        // Since the constructor kept only successful range scans, this takes the
                        // one with the latest Begin. The fallback also yields null when the list
                        // is empty.
                        RangeScanResult lastScanResult = RangeScanResults.Where(e => e.State == ResultState.Success)
                            .OrderBy(e => e.Begin).LastOrDefault();
                        lastScanResult = lastScanResult ?? RangeScanResults.FirstOrDefault();

                        var panel = new PickVectorFromScanViewModel(Context, RangeScanResults, lastScanResult, imageViewerSettings);
                        // A scan pick panel with no results is not shown.
                        if (panel.Results.Count == 0)
                            return;

                        PanelStack.Push(panel, () => UpdateTargetVector(panel));
                        break;
                    }
            }
        }

        /// <summary>
        /// Runs after a pick panel closes. A null vector leaves everything unchanged and keeps this
        /// panel open.
        /// </summary>
        private void UpdateTargetVector(ISelVector vector)
        {
            if (vector.SelectedVector == null)
                return;

            var group =
                ActivityGroup.Members.FirstOrDefault(e => e.Activity.Id == SelectedResult.Value.ActivityId);

            Alrinor.Scanning.Data.TargetScan activity;
            if (group != null)
            {
                // modify existing scan activity
                activity = group.Activity as Alrinor.Scanning.Data.TargetScan;
                // A member whose activity is not a TargetScan is left unchanged, and the panel
                // stays open.
                if (activity == null)
                    return;

                // Replacing the guess direction and flagging Redo makes the target be measured
                // again.
                activity.GuessCenter = vector.SelectedVector;
                group.Redo = true;
            }
            else
            {
                // With no existing member, a new TargetScan is added for the selected target. It
                // uses both faces when the result has two, otherwise Face1.
                activity = new Alrinor.Scanning.Data.TargetScan(SelectedResult.Target, SelectedResult.HasTwoFaces ?
                    Face.Both :
                    Face.Face1, vector.SelectedVector, CurrentEnvironmentalCorrection);
                ActivityGroup.Add(activity);
            }
            // Returns to this panel's caller once the activity is updated.
            PanelStack.Pop();
        }

        private void UpdateSelectedResult(TargetInfoViewerVM panel)
        {
            SelectedResult = panel.SelectedItem;
        }

        #endregion

        #region Additional Methods

        /// <summary>
        /// Checks run in order: a pending redo or a completed save keeps the results and allows
        /// popping. Otherwise unsaved results are removed from the store.
        /// </summary>
        public override void OnPopPanel(ref bool refusePopping)
        {
            if (ActivityGroup.Members.Any(e => e.Redo))
                return;

            if (SaveResults == true)
                return;

            // With no successful measurement, for example three failed results, all are deleted
            // without asking and popping proceeds.
            if (Results.Where(e => e.Value.TargetScanResultState.Equals(TargetScanResultState.MeasurementSucceeded)).Count() == 0)
            {
                foreach (var item in Results)
                    ScanStore.DeleteResult(item.Value);
                Results.Clear();
                return;
            }

            // If popping calls back here after this runs, Results is empty, so the branch above
            // lets the pop through.
            Action deleteTargetScanResults =
                () =>
                {
                    foreach (var item in Results)
                        ScanStore.DeleteResult(item.Value);
                    Results.Clear();
                    PanelStack.Pop();
                };

            MessageBoxYesNo("Scanned targets will be discarded.", "Do you really want to continue?", deleteTargetScanResults, null);

            // Popping is held back until the user confirms the discard. Answering no keeps the
            // panel and the stored results.
            refusePopping = true;
        }

        #endregion
    }
}
