/*
 * Drives an abstract check-and-adjust setup panel in which the user pairs backsight points with
 * picked targets and then has the scanner compute a station setup from them. Each pick adds a list
 * item to DefinedTargetScans and a BacksightDefinition to BacksightDefinitions, and the two are
 * linked by the target scan's activity id. Executing builds an ActivityGroup of target scans
 * followed by one CalculateSetup and runs it through a scan preview. Only results belonging to
 * that group are kept, and they are shown on a TResultVM page. The page's outcome sets State, and
 * State decides in OnPopPanel whether the new setup is stored or deleted. Init must run before
 * picking, because it creates DefinedTargetScans and captures OldSetup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Diagnostics.Contracts;
using System.ServiceModel.Channels;
using System.ComponentModel.Composition;
using System.ServiceModel;
using System.Windows.Controls;
using System.Windows.Data;
using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Control;
using System.Windows.Markup;
using System.Windows.Input;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    /// <summary>
    /// How the panel ends when it is popped, as read by OnPopPanel.
    /// </summary>
    public enum SetupDefinitonVmState
    {
        /// <summary>
        /// Popping in this state is refused, and the user is asked whether to save.
        /// </summary>
        Unknown,
        SaveSetup,
        DiscardSetup
    }

    public abstract partial class CaASetupDefinitonVM<TResultVM> : CaAPageableViewModelBase
        where TResultVM : CaASetupResultVM
    {
        private IEnumerable<Point> backsightPoints;
        private CaATargetScanListItem selectedTargetScan;
        private Point selectedPoint;
        private double targetHeight;
        private TargetType targetType;
        private ProjectInfo backSightProject;
        /// <summary>
        /// Captured once in the constructor from the base class property and passed to the
        /// live-image picker on every pick.
        /// </summary>
        private readonly ScanParameter defaultScanParameters;
        private ObservableCollection<CaATargetScanListItem> definedTargetScans;
        /// <summary>
        /// Kept in step with DefinedTargetScans. Each entry's TargetScanActivityId equals the Id of
        /// one list item's CaATargetScan.
        /// </summary>
        private List<BacksightDefinition> backsightDefinitions;
        /// <summary>
        /// Created on the first execute and reused on later runs, so redo flags set by the result
        /// page stay on the same members.
        /// </summary>
        private ActivityGroup activityGroup;

        /// <summary>
        /// The scan parameters are read outside the try, so a failure there leaves the constructor.
        /// The lists are created here, but DefinedTargetScans stays null until Init runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected CaASetupDefinitonVM(IViewContext context, CaAState checkAndAdjustState)
            : base(context)
        {
            this.defaultScanParameters = this.DefaultScanParameters;

            try
            {
                this.CurrentCaAState = checkAndAdjustState;
                this.BacksightDefinitions = new List<BacksightDefinition>();
                this.TargetScanResults = new List<CaATargetScanResult>();
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        public IEnumerable<TargetType> TargetTypes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.Configuration.GetTargetTypes();
            }
        }
        public IEnumerable<string> PointNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Needs BacksightPoints, BackSightProject and StationPoint to be set. It keeps the
                // points of the chosen project and leaves out the station itself.
                var currentPoints = from p in this.BacksightPoints where p.ProjectId == this.BackSightProject.Id && p.Id != this.StationPoint.Id select p.Name;
                var definedPoints = from p in this.DefinedTargetScans select p.Target.Id;

                // Point names and target ids share one list. With points A, B and S (S being the
                // station) and targets B and T, the result is A, B, T.
                return currentPoints.Union(definedPoints).Distinct();
            }
        }
        public Point SelectedPoint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.selectedPoint; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // An equal value is ignored, so no change notification is raised.
                if (this.selectedPoint == value) return;
                this.selectedPoint = value; this.OnPropertyChanged("SelectedPoint");
            }
        }
        public ObservableCollection<CaATargetScanListItem> DefinedTargetScans
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.definedTargetScans; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { this.definedTargetScans = value; }
        }
        public ListCollectionView SortableTargetScans
        {
            // Each read wraps the same collection in a new view, so sorting or filtering applied
            // to one view is not kept for the next read.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new ListCollectionView(this.DefinedTargetScans); }
        }

        public List<BacksightDefinition> BacksightDefinitions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.backsightDefinitions; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.backsightDefinitions = value; }
        }

        public double TargetHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.targetHeight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.targetHeight == value) return;
                this.targetHeight = value; this.OnPropertyChanged("TargetHeight");
            }
        }
        public TargetType TargetType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.targetType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.targetType == value) return;
                this.targetType = value;
                // CanChangeTargetHeight depends on the target type, so it is notified along with
                // it.
                this.OnPropertyChanged("TargetType");
                this.OnPropertyChanged("CanChangeTargetHeight");
                // A DefaultHeight of 0 keeps the height the user entered. A type with
                // DefaultHeight 0.1 sets TargetHeight to 0.1 through its setter, which raises its
                // own notification.
                if (this.targetType != null && this.targetType.DefaultHeight != 0)
                    this.TargetHeight = this.targetType.DefaultHeight;
            }
        }
        public virtual ProjectInfo BackSightProject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.backSightProject; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.backSightProject == value) return;
                this.backSightProject = value;
                this.OnPropertyChanged("BackSightProject");
                // The selection resets to the first of the currently held BacksightPoints. The
                // property is virtual, so a derived class can load the new project's points around
                // this.
                this.SelectedPoint = this.BacksightPoints.FirstOrDefault();
            }
        }

        public IEnumerable<Point> BacksightPoints
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.backsightPoints; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.backsightPoints == value) return;
                this.backsightPoints = value; this.OnPropertyChanged("BacksightPoints");
                // PointNames is computed from BacksightPoints, so it is notified as well.
                this.OnPropertyChanged("PointNames");
            }

        }
        public CaATargetScanListItem SelectedTargetScan
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.selectedTargetScan; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.selectedTargetScan == value) return;
                this.selectedTargetScan = value;
                this.OnPropertyChanged("SelectedTargetScan");
            }
        }

        protected ActivityGroup ActivityGroup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.activityGroup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.activityGroup = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPopPanel(ref bool refusePopping)
        {
            try
            {

                // Without a computed setup there is nothing to save, so discard is forced whatever
                // the state is.
                if (this.SetupResult == null)
                {
                    this.State = SetupDefinitonVmState.DiscardSetup;
                }

                switch (this.State)
                {
                    case SetupDefinitonVmState.Unknown:
                        // The pop is refused for now. Either dialog answer sets a definite State
                        // and pops again, and that second call takes the save or discard branch.
                        refusePopping = true;
                        this.MessageBoxYesNo("Confirmation",
                            "Do you want to save the results?",
                            () => { this.State = SetupDefinitonVmState.SaveSetup; this.PanelStack.Pop(); },
                            () => { this.State = SetupDefinitonVmState.DiscardSetup; this.PanelStack.Pop(); });
                        break;
                    case SetupDefinitonVmState.SaveSetup:
                        // If UpdateStore throws, control goes to the catch below, so SetupSaved
                        // stays unchanged and base.OnPopPanel is not called.
                        this.UpdateStore();
                        this.SetupSaved = true;
                        break;
                    case SetupDefinitonVmState.DiscardSetup:
                        // Discarding removes the new setup from the store and from the project,
                        // then makes the setup captured in Init current on the scanner again.
                        this.ScanStore.DeleteSetup(this.NewSetup);
                        this.CurrentProject.RemoveSetup(this.NewSetup);
                        this.SetupResult = null;
                        this.ScanControl.SetCurrentSetup(this.OldSetup);
                        this.SetupSaved = false;
                        break;
                }
                base.OnPopPanel(ref refusePopping);

            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Init(IEnumerable<ProjectInfo> projects, Point stationPoint)
        {
            try
            {
                this.Projects = projects;
                // Scanners whose features report a fiber laser start with the 4-inch black/white
                // target type. The TargetType setter may also set TargetHeight from the type's
                // default.
                this.TargetType = this.ScanControl.GetFeatures().HasFiberLaser ? TargetType.BWTarget4Inch : TargetType.BlackWhite;
                this.State = SetupDefinitonVmState.Unknown;
                // This is remembered so that a discard can restore it.
                this.OldSetup = this.ScanControl.GetCurrentSetup();
                this.StationPoint = stationPoint;
                this.StationPoint.ChangeToControlPoint();
                // Uses CurrentProject, so the backsight project defaults to the current one. If no
                // project matches, it stays null, and OnCanNewPoint then returns false.
                this.BackSightProject = this.Projects.FirstOrDefault(e => e.Id == this.CurrentProject.Id);
                this.DefinedTargetScans = new ObservableCollection<CaATargetScanListItem>();
            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPickTarget()
        {
            try
            {
                // Returns without doing anything unless a point is selected and the scanner is
                // calibrated, sensor-ready, levelled and free of errors.
                if (!this.OnCanPickTarget())
                    return;
                // The action runs after the tilt check. The new setup is made current before the
                // live image opens. The picked vector comes back through the callback when the
                // picker panel is popped.
                DoCaAWork.DoCheckAndAdjustTiltAndDoAction(this.Context, () =>
                {
                    this.ScanControl.SetCurrentSetup(this.NewSetup);
                    PickVectorFromLiveImageViewModel vm = new PickVectorFromLiveImageViewModel(this.Context, defaultScanParameters, null);
                    UpdateStatusText();
                    this.PanelStack.Push(vm, () => this.OnTargetPickedCompleted(vm.SelectedVector));
                });
            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnTargetPickedCompleted(Vector guessCenter)
        {
            try
            {
                // A null vector means nothing was picked, so no target is defined.
                if (guessCenter == null)
                    return;

                // The selected point's name becomes the target id, so picking again at the same
                // point replaces that point's target.
                this.OnTargetPickedCompleted(this.SelectedPoint.Name, this.SelectedPoint, guessCenter);
            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnTargetPickedCompleted(string targetId, Point point, Vector guessCenter)
        {
            try
            {
                // The target takes the current type's name, fit type, diameter and offset, plus
                // the height currently entered.
                var target = new Target(targetId,
                                        this.TargetType.Name,
                                        TargetType.FitType,
                                        this.TargetType.Diameter,
                                        this.TargetHeight, TargetType.TargetOffset);

                //vorhandene löschen

                var existing = this.DefinedTargetScans.FirstOrDefault(e => e.Target.Id == targetId);
                // With targets A and B defined, picking A again removes the old A item and every
                // definition bound to its activity id, then appends a new A. The result is B, A.
                if (existing != null)
                {
                    DefinedTargetScans.Remove(existing);
                    BacksightDefinitions.RemoveAll(e => e.TargetScanActivityId == existing.Value.Id);
                }

                var result = new CaATargetScanListItem(this.Configuration, new CaATargetScan(target, guessCenter));
                this.DefinedTargetScans.Add(result);
                this.SelectedTargetScan = result;
                // OrgCoordinate records the point's coordinate at pick time. A null point is
                // allowed and gives a null OrgCoordinate.
                var def = new BacksightDefinition
                {
                    BacksightPoint = point,
                    OrgCoordinate = point == null ? null : point.CurrentCoordinate,
                    TargetScanActivityId = result.Value.Id,
                    UseForCalculation = true
                };

                this.BacksightDefinitions.Add(def);
                this.UpdateStatusText();
            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool OnCanPickTarget()
        {
            if (this.SelectedPoint == null)
                return false;
            return this.ScannerState.CheckFlagAndNoError(ScanControlState.IsCalibrated |
                            ScanControlState.SensorReady |
                            ScanControlState.IsLevelled);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEdit()
        {
            try
            {
                if (!this.OnCanEdit()) return;
            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanEdit()
        {
            return false;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDelete()
        {
            try
            {
                if (!this.OnCanDelete()) return;
                this.MessageBoxYesNo("Confirmation", "Do you really want to delete the target {0}?", () =>
                {
                    // The selection is read when the user confirms, so it is the item removed from
                    // both lists. Only the first definition with its activity id is removed.
                    var selected = this.SelectedTargetScan;
                    this.DefinedTargetScans.Remove(selected);
                    var remove = this.BacksightDefinitions.FirstOrDefault(d => d.TargetScanActivityId == selected.Value.Id);
                    if (remove != null)
                        this.BacksightDefinitions.Remove(remove);
                    this.UpdateStatusText();
                    // Bindings re-read DefinedTargetScans after the removal.
                    base.OnPropertyChanged("DefinedTargetScans");
                }, null, SelectedTargetScan.Target.Id);
            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanDelete()
        {
            return this.SelectedTargetScan != null;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnNewPoint()
        {
            try
            {
                if (!this.OnCanNewPoint())
                    return;
                // Opens the control point editor for the backsight project. The callback receives
                // the point the editor produced.
                EditControlPointVM vm = new EditControlPointVM(this.Context, null, this.BackSightProject.Id, null);
                this.PanelStack.Push(vm, () => { this.NewControlPoint(vm.ControlPoint); });
            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NewControlPoint(Point point)
        {
            // A null point means the editor produced no point.
            if (point == null)
                return;
            // The points are reloaded from the store before selecting, so the new point is part of
            // BacksightPoints and PointNames.
            this.BacksightPoints = this.ScanStore.GetPoints(this.BackSightProject.Id);
            this.SelectedPoint = point;

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanNewPoint()
        {
            return this.BackSightProject != null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnExecuteSetup()
        {
            try
            {

                // The derived class decides whether the current definitions are enough to run.
                if (!this.OnCanExecuteSetup())
                    return;

                if (ActivityGroup == null)
                    this.ActivityGroup =
                        new ActivityGroup(string.Format("{0} Setup", SetupMethod.AutoSetup), new Activity[0]);

                //remove CalculateSetup activity and target scans that are no longer defined
                this.ActivityGroup.Members.RemoveAll(m=>m.Activity is CalculateSetup);
                this.ActivityGroup.Members.RemoveAll(m => m.Activity is CaATargetScan && !this.DefinedTargetScans.Any(e => e.Value == m.Activity));

                //add Target Scan Activities

                foreach (
                    var caATargetScan in this.DefinedTargetScans)
                {
                    CaATargetScan targetScan = caATargetScan.Value;

                    // Scans already in the group are kept as they are. Only newly defined ones are
                    // appended, in list order.
                    if (!this.ActivityGroup.Members.Any(e => e.Activity == targetScan))
                        this.ActivityGroup.Add(targetScan);
                }

                foreach (var backsightDefinition in this.BacksightDefinitions)
                {
                    if (backsightDefinition.BacksightPoint != null)
                    {
                        // Only points of the current project are written to the store. Points from
                        // another backsight project keep their stored state.
                        if (backsightDefinition.BacksightPoint.ProjectId != this.CurrentProject.Id)
                            continue;

                        if (this.DefinedTargetScans.Any(e => e.Value.Id == backsightDefinition.TargetScanActivityId))
                        {
                            // The point is saved, and OrgCoordinate is refreshed to its current
                            // coordinate before the calculation.
                            this.ScanStore.Update(backsightDefinition.BacksightPoint);
                            backsightDefinition.BacksightPoint = backsightDefinition.BacksightPoint;
                            backsightDefinition.OrgCoordinate = backsightDefinition.BacksightPoint.CurrentCoordinate;
                        }

                    }
                }

                // Only definitions whose target is still defined go into the calculation. With
                // targets T1 and T2 defined and T3 deleted, the group ends with T1, T2 and one
                // CalculateSetup holding their two definitions.
                var defs = (from d in BacksightDefinitions where this.DefinedTargetScans.Any(t => t.Value.Id == d.TargetScanActivityId) select d).ToArray();
                this.ActivityGroup.Add(new CalculateSetup(SetupMethod.AutoSetup, defs, 0.0));
                this.InternalExecuteSetup();

            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<Guid, Result> CheckForMatchingSearcherResults()
        {
            try
            {
                // The scanner's last results can include activities that are not in this group, so
                // they are filtered by activity id below.
                Dictionary<Guid, Result> results = this.ScanControl.GetLastResults();

                Tracer.TraceInformation(string.Format("Reseection Results:\n {0}", results == null ? string.Empty : string.Join(" \n", results.Values)));

                // A null result set or a missing group yields an empty dictionary rather than
                // null.
                return results != null && ActivityGroup != null && ActivityGroup.Members != null
                    ? results.Where(r => ActivityGroup.Members.Any(m => m.Activity.Id == r.Key))
                        .ToDictionary(r => r.Key, r => r.Value)
                    : new Dictionary<Guid, Result>();
            }
            catch (Exception e)
            {
                TraceException(e);
                // The exception is rethrown so that the caller's handler can close the panel.
                throw;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void InternalExecuteSetup()
        {
            try
            {
                // The new setup is made current before scanning, because a redo from the result
                // page comes back here without passing through OnExecuteSetup.
                this.ScanControl.SetCurrentSetup(this.NewSetup);
                DoScanWork doScanWork = new DoScanWork(this);
                doScanWork.UseScanPreview(ActivityGroup, ()=>
                    {
                        try
                        {
                            // Runs after the scan preview finishes. A failure while reading or
                            // checking results pops the panel.
                            Dictionary<Guid, Result> results = CheckForMatchingSearcherResults();
                            this.CheckResults(results.Values,
                                () => this.ShowSetupResults(results));
                        }
                        catch (Exception ex)
                        {
                            TraceException(ex);
                            this.PanelStack.Pop();
                        }
                    });
            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }

        /// <summary>
        /// Shows the setup calculated in the last run; the end of its page decides how the setup goes on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowSetupResults(Dictionary<Guid, Result> results)
        {
            try
            {
                // TargetScanResults is replaced even when the calculation produced no result.
                this.SetupResult = results.Values.OfType<CaACalculateSetupResult>().FirstOrDefault();
                this.TargetScanResults = results.Values.OfType<CaATargetScanResult>().ToList();
                if (this.SetupResult == null)
                {
                    this.MessageBoxOk("Error", "The setup calculation failed.", MessageBoxImage.Error);
                    return;
                }

                // TResultVM needs a public constructor that takes the view context, because it is
                // created by reflection.
                var resultViewModel = (TResultVM)Activator.CreateInstance(typeof(TResultVM), this.Context);
                // First throws if the group has no CalculateSetup member. OnExecuteSetup always
                // adds one before running.
                var setupActivity = (CalculateSetup)this.ActivityGroup.Members.First(m => m.Activity is CalculateSetup).Activity;
                resultViewModel.Init(this.ActivityGroup, setupActivity, this.SetupResult);
                this.PanelStack.Push(resultViewModel, () => this.OnViewResultCompleted(resultViewModel));
            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnViewResultCompleted(CaASetupResultVM resultViewModel)
        {
            try
            {
                // The calculation member is looked up again, so the redo flags below apply to the
                // group in use.
                var cadm = this.ActivityGroup.Members.First(m => m.Activity is CalculateSetup);
                
                switch (resultViewModel.State)
                {
                    case SetupResultVMState.AddTargets:
                        // Only the calculation is flagged. The user stays on this panel to add
                        // targets before executing again.
                        cadm.Redo = true;
                        break;
                    case SetupResultVMState.RedoActivityGroup:
                        // Redoing a single scan is handled only for resection results. For other
                        // result pages this case does nothing.
                        if (resultViewModel is CaAResectionResultVM)
                        {
                            Backsight redoResult = ((CaAResectionResultVM)resultViewModel).RedoBacksight;
                            // The member to redo is found through the activity id of the
                            // backsight's scan. If no member matches, nothing is rerun.
                            ActivityGroupMember toRedo = ActivityGroup.Members.FirstOrDefault(m => m.Activity.Id == redoResult.Scan.ActivityId);
                            if (toRedo == null)
                                return;

                            toRedo.Redo = true;
                            cadm.Redo = true;
                            // Reruns the existing group with the scan and the calculation flagged,
                            // without rebuilding it from the definitions.
                            this.InternalExecuteSetup();
                        }
                        break;
                    case SetupResultVMState.SaveSetup:
                        // The computed setup becomes current on the scanner. Popping with State
                        // set to SaveSetup then stores everything in OnPopPanel.
                        this.ScanControl.SetCurrentSetup(resultViewModel.Result.Setup);
                        this.State = SetupDefinitonVmState.SaveSetup;
                        this.PanelStack.Pop();
                        break;
                    case SetupResultVMState.DiscardSetup:
                        this.State = SetupDefinitonVmState.DiscardSetup;
                        this.PanelStack.Pop();
                        break;
                    default:
                        TraceException(new NotImplementedException());
                        break;
                }
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }
        private void UpdateStore()
        {
            try
            {
                // For each backsight, the scan is stored. If a definition with the scan's activity
                // id has a point, that point becomes a control point, and it gains the measured
                // center as a new coordinate when the center is not null and differs from the
                // current coordinate. The setup is stored last.
                var scans = ((CalculateSetupResult)SetupResult).Backsights;

                foreach (var backsight in scans)
                {
                    this.ScanStore.Update(backsight.Scan);
                    var def =
                        this.BacksightDefinitions.FirstOrDefault(e => e.TargetScanActivityId == backsight.Scan.ActivityId);
                    var point = def == null ? null : def.BacksightPoint;
                    if (point != null)
                    {
                        point.ChangeToControlPoint();
                        if (point.CurrentCoordinate != backsight.Scan.Center && backsight.Scan.Center != null)
                            point.AddCoordinate(backsight.Scan.Center);

                        this.ScanStore.Update(point);
                    }
                }

                this.ScanStore.Update(((CalculateSetupResult)this.SetupResult).Setup);
            }
            catch (Exception ex)
            {
                TraceException(ex);
                // The exception is rethrown so that OnPopPanel does not mark the setup as saved.
                throw;
            }
        }
        /// <summary>
        /// Becomes true only on the save path of OnPopPanel, and false on the discard path.
        /// </summary>
        public bool SetupSaved
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set;
        }
        public Setup OldSetup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }
        /// <summary>
        /// Made current on the scanner before picking and executing, and deleted on discard.
        /// Derived classes can assign it through the protected setter.
        /// </summary>
        public Setup NewSetup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set;
        }
        public Point StationPoint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }
        public IEnumerable<ProjectInfo> Projects
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        /// <summary>
        /// Set to Unknown by Init, then changed by the save dialog and by the result page's
        /// outcome. OnPopPanel reads it.
        /// </summary>
        public SetupDefinitonVmState State
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        /// <summary>
        /// Null until a calculation result has been shown. It is cleared again on discard, and
        /// while it is null OnPopPanel forces discard.
        /// </summary>
        public CaACalculateSetupResult SetupResult
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }
        public CaAState CurrentCaAState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        /// <summary>
        /// Starts as an empty list from the constructor and is replaced each time results are
        /// shown.
        /// </summary>
        public IList<CaATargetScanResult> TargetScanResults
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }
        /// <summary>
        /// Gates OnExecuteSetup. The derived class decides whether the defined targets are enough
        /// to run.
        /// </summary>
        public abstract bool OnCanExecuteSetup();

        private void UpdateStatusText()
        {
            try
            {
                // With one target the status bar asks for more targets. With two or more it is
                // cleared.
                StatusText = this.DefinedTargetScans.Count < 2 ? StringTable.Translate("Please add more targets!@StatusBar") : string.Empty;
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

    }
}
