/*
 * Abstract base view model for defining scan targets: the user sets a target name, type and height
 * and picks a target from a video image, earlier range scan results or the red laser, and each
 * pick adds or replaces an entry in DefinedTargetScans. OnScan runs every defined scan on one
 * face, then pushes a results panel; if any result is marked for redo, its stored result is
 * deleted and the group is scanned again. Target type, height and name feed each other: a name can
 * load a stored type and height, and a type can set a default height. The pick source is kept in
 * Configuration and switches the hardware between camera and laser.
 */
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.View.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Point = Alrinor.Scanning.Data.Point;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    public abstract class TargetDefinitionVMBase : DefinedTargetScansViewModel
    {
        /// <summary>
        /// OnScan compares the mode to this value; any other mode, including null, scans on Face1.
        /// </summary>
        protected const string FaceIIString = "2Face";
        double _targetHeight;
        protected TargetScanListItem _selectedTargetItem;
        TargetTypeH _targetTypeH;
        protected ScanParameter _scanParameter;
        string _targetName;
        Setup _currentSetup;
        /// <summary>
        /// Set by every real change of TargetHeight and cleared only when a pick completes.
        /// </summary>
        bool _targetHeightChanged;
        bool _hasSettingPickFrom;
        bool _hasSettingTargetType;
        bool _hasSettingTargetHt;
        Point[] _pointsInProject;
        List<TargetTypeH> _targetTypes;
        List<RangeScanResult> _rangeScanResults;

        /// <summary>
        /// UpdateTarget asks this first; a null result makes it fall back to the last target stored
        /// on a project point of the same name.
        /// </summary>
        protected abstract Target GetTargetFromDefinedScans(String value);
        public abstract String PanelInfo { get; }
        public abstract String CommandScanButtonText { get; }

        /// <summary>
        /// Order matters here: TargetTypes must exist before a type is chosen, and PointsInProject
        /// must be loaded before a target name can be resolved.
        /// </summary>
        protected TargetDefinitionVMBase(IViewContext context): base(context, null)
        {
            var targetTypes = context.Configuration.GetTargetTypes();
            TargetTypes = targetTypes.Select(e => new TargetTypeH(e)).ToList();
            if (TargetTypes != null)
                TargetTypeH = TargetTypes.FirstOrDefault(e => e.Id == CurrentTargetTypeId) ??
                            TargetTypes.FirstOrDefault();

            PointsInProject = ScanStore.GetPoints(CurrentProject.Id);
            // Names are de-duplicated and sorted, so points named B, A, B give the list A, B.
            PointNames = new ObservableCollection<string>(PointsInProject.Select(e => e.Name).Distinct().OrderBy(e => e));

            // CustomizeControl is virtual and is called from this constructor, so a derived
            // override runs before the derived constructor body.
            InitializeControl();

            OnPropertyChanged("PanelInfo");
            OnPropertyChanged("TargetTypeH");
        }

        protected Setup CurrentSetup
        {
            get { return _currentSetup; }
            set { _currentSetup = value; }
        }


        public virtual String TargetName
        {
            get { return _targetName; }
            set
            {
                // The check is against the untrimmed value, so assigning "P1 " while "P1" is
                // stored still notifies and reloads the target.
                if (_targetName == value)
                {
                    return;
                }
                _targetName = value != null ? value.Trim() : null;
                OnPropertyChanged("TargetName");

                // Only the exact empty string skips the lookup; a value of spaces trims to empty
                // but still reaches UpdateTarget.
                if (value == string.Empty)
                    return;

                UpdateTarget(_targetName);
            }
        }

        protected void UpdateTarget(string targetName)
        {
            var target = GetTargetFromDefinedScans(targetName);

            if (target == null)
            {
                // Name matching is exact and case-sensitive; the first point with that name wins.
                var point = PointsInProject.FirstOrDefault(e => e.Name == targetName);
                if (point != null && point.LastTarget != null)
                    target = point.LastTarget;
            }

            if (target != null)
            {
                if (TargetTypes != null)
                {
                    var targetType = TargetTypes.FirstOrDefault(e => e.Name == target.TypeName);
                    if (targetType != null)
                        TargetTypeH = targetType;
                }
                // The type is set before the height because the TargetTypeH setter may write a
                // default height; e.g. a type default of 0.1 and a stored target height of 0.25
                // end with 0.25.
                TargetHeight = target.Height;
            }
        }

        public double TargetHeight
        {
            get { return _targetHeight; }
            set
            {
                // Exact double comparison; an equal value leaves TargetHeightChanged untouched.
                if (_targetHeight == value)
                {
                    return;
                }
                _targetHeight = value;
                TargetHeightChanged = true;
                OnPropertyChanged("TargetHeight");
            }
        }

        public bool TargetHeightChanged
        {
            get { return _targetHeightChanged; }
            set { _targetHeightChanged = value; }
        }

        public TargetTypeH TargetTypeH
        {
            get { return _targetTypeH; }
            set
            {
                // A null type is ignored, so once a type is set it can only be replaced, never
                // cleared.
                if (_targetTypeH == value || value == null)
                    return;

                _targetTypeH = value;
                // Writes the type Id into the current panel so it is saved when a pick completes.
                PanelStack.CurrentPanel.CurrentTargetTypeId = _targetTypeH.Id;
                OnPropertyChanged("CurrentTargetTypeId");
                OnPropertyChanged("TargetTypeH");
                OnPropertyChanged("CanChangeTargetHeight");

                // A default height of 0 means the type has none, and the current height is kept.
                if( _targetTypeH!= null && _targetTypeH.DefaultHeight != 0)
                    TargetHeight = _targetTypeH.DefaultHeight;
            }
        }

        /// <summary>
        /// These three flags are set to true by the default CustomizeControl; a derived class can
        /// override it to turn settings off.
        /// </summary>
        public bool HasSettingPickFrom
        {
            get { return _hasSettingPickFrom; }
            set { _hasSettingPickFrom = value; }
        }

        public bool HasSettingTargetType
        {
            get { return _hasSettingTargetType; }
            set { _hasSettingTargetType = value; }
        }

        public bool HasSettingTargetHt
        {
            get { return _hasSettingTargetHt; }
            set { _hasSettingTargetHt = value; }
        }

        public virtual TargetPickSource TargetPickSource
        {
            get { return Configuration.LastTargetPickSource; }
            // Each change is saved to configuration at once, then the hardware is switched before
            // the property notification.
            set
            {
                if (Configuration.LastTargetPickSource == value)
                    return;

                Configuration.LastTargetPickSource = value;
                Context.SaveConfiguration();
                OnTargetPickSourceChanged();
                OnPropertyChanged("TargetPickSource");
            }
        }

        public Point[] PointsInProject
        {
            get { return _pointsInProject; }
            protected set { _pointsInProject = value; }
        }

        public List<TargetTypeH> TargetTypes
        {
            get { return _targetTypes; }
            private set { _targetTypes = value; }
        }

        public List<RangeScanResult> RangeScanResults
        {
            get { return _rangeScanResults; }
            protected set { _rangeScanResults = value; }
        }

        void InitializeControl()
        {
            CustomizeControl();
        }

        protected virtual void CustomizeControl()
        {
            HasSettingTargetType = true;
            HasSettingTargetHt = true;
            HasSettingPickFrom = true;
        }

        /// <summary>
        /// The mode is not used here; scanning needs a project and at least one defined scan.
        /// </summary>
        public virtual Boolean OnCanScan(String mode)
        {
            if (CurrentProject == null)
                return false;

            return DefinedTargetScans.Count > 0;
        }

        public void OnScan(String mode)
        {

            if (!OnCanScan(mode))
                return;

            IEnumerable<TargetScan> scans = DefinedTargetScans.Select(e => e.Value);
            // All scans in the batch get the same face, so a Face 2 run overwrites any earlier
            // face on every defined scan.
            foreach (var scan in scans)
                scan.Face = mode == FaceIIString ? Face.Face2 : Face.Face1;
            var activityGroup = new ActivityGroup("Target Scans", scans);
            // The scan only starts inside the compensator check's action.
            CheckCompensatorAndDoAction(() => StartTargetScans(activityGroup));

        }

        /// <summary>
        /// Sets StatusText as a side effect: an error message on a bad name, and null once the name
        /// is valid.
        /// </summary>
        public virtual Boolean OnCanPickTarget()
        {
            if (string.IsNullOrEmpty(TargetName))
            {
                StatusText = StringTable.Translate("Please specify a target ID!@StatusBar");
                return false;
            }

            if (!IsValidName(TargetName))
            {
                StatusText = StringTable.Translate("Invalid characters in target ID!@StatusBar");
                return false;
            }

            StatusText = null;

            switch (TargetPickSource)
            {
                case TargetPickSource.Scan:
                    return RangeScanResults != null && RangeScanResults.Any();
                case TargetPickSource.VideoImage:
                    // The video image needs PositionI on top of the two flags the red laser needs.
                    return ScannerState.CheckFlag(ScanControlState.SensorConnected | ScanControlState.Home | ScanControlState.PositionI);
                case TargetPickSource.RedLaser:
                    return ScannerState.CheckFlag(ScanControlState.SensorConnected | ScanControlState.Home);
                default:
                    return false;
            }
          
        }

        public virtual void OnPickTarget()
        {
            if (!OnCanPickTarget())
                return;

            // The target is built from the current type and height, so these must be set before
            // picking.
            var target = new Target(TargetName, TargetTypeH.Name, TargetTypeH.FitType, TargetTypeH.Diameter ,TargetHeight,TargetTypeH.TargetOffset);

            
            switch (TargetPickSource)
            {
                case TargetPickSource.VideoImage:
                    {
                        var pickTargetsViewModel = new PickTargetsFromLiveImageViewModel(this, _scanParameter, target,null);
                        PanelStack.Push(pickTargetsViewModel, () => OnTargetPickedCompleted(pickTargetsViewModel.DefinedTargetScans));
                    }
                    break;
                case TargetPickSource.Scan:
                  if (RangeScanResults == null)
                    break;
                  // Takes the latest successful result by Begin time, e.g. successes starting
                  // 10:00 and 10:05 give the 10:05 one; with no success it falls back to the first
                  // result, or null if the list is empty.
                  var lastRangeScanResult = RangeScanResults.Where(e => e.State == ResultState.Success).OrderBy(e => e.Begin).LastOrDefault();
                  lastRangeScanResult = lastRangeScanResult ?? RangeScanResults.FirstOrDefault();

                  var viz = new PickTargetsFromScanViewModel(this, _scanParameter, RangeScanResults, target, lastRangeScanResult, null);
                    // No panel is pushed when the scan holds no pickable results, so nothing
                    // happens for the user.
                    if (viz.Results.Count == 0)
                        break;
                    PanelStack.Push(viz, () => OnTargetPickedCompleted(viz.DefinedTargetScans));
                    break;
                case TargetPickSource.RedLaser:
                    {
                        var direction = ScanControl.GetCurrentLaserDirection();
                        var dir = direction.Item1;

                        // Picks at or below the elevation cut-off are refused; above it, the guess
                        // is the current laser direction with distance 0.
                        if (dir.El > ElevationCutoff.Radian)
                        {
                            Vector guessCenter = Vector.FromDirDist(dir, 0);
                            OnTargetPickedCompleted(guessCenter);
                        }
                        else
                        {
                           MessageBoxOk("Error", "Picked target beyond the elevation cut-off angle.", MessageBoxImage.Error);
                        }
                        break;
                    }
                default:
                    // Reached only for a pick source value outside the three handled cases.
                    throw new InvalidEnumArgumentException(@"TargetPickSource");
            }
        }

        protected void StartTargetScans(ActivityGroup activityGroup)
        {
            var doScan = new DoScanWork(this);
            // OnTargetScanCompleted runs as the completion callback of the scan work.
            doScan.RunTargetScan(activityGroup, () => OnTargetScanCompleted(activityGroup));
        }

        protected void OnTargetScanCompleted(ActivityGroup activityGroup)
        {
            var results = ScanControl.GetLastResults();
            IEnumerable<TargetScanResult> lastTargetScanResults = null;
            if (results != null)
                lastTargetScanResults = results.Values.OfType<TargetScanResult>().OrderBy(e => e.Target.Id);

            if(results!=null)
                CheckResults(results.Values, () => OnViewTargetScanResults(activityGroup, lastTargetScanResults));
        }

        protected virtual void OnViewTargetScanResults(ActivityGroup activityGroup, IEnumerable<TargetScanResult> lastTargetScanResults)
        {
            // A null list means the scan produced no results, so no panel is pushed.
            if (lastTargetScanResults == null)
                return;
            var targetScanResults = lastTargetScanResults.Select(e => new TargetScanResultListItem(Configuration, e));
            var targetResultsVm = new TargetResultsVM(Context, _scanParameter, activityGroup, targetScanResults, PointsInProject);
            PanelStack.Push(targetResultsVm, () => OnViewTargetResultsCompleted(targetResultsVm));
        }

        protected virtual void OnViewTargetResultsCompleted(TargetResultsVM targetResultsVm)
        {
            var activityGroup = targetResultsVm.ActivityGroup;

            // Redo is a per-member flag set in the results panel; any flagged member triggers a
            // rescan of the group.
            if (activityGroup.Members.Any(e => e.Redo))
            {
                //remove the failed result from the database
                var members = activityGroup.Members.Where(e => e.Redo).Select(e => e.Activity);
                foreach (var member in members)
                {
                    TargetScanResultListItem result;
                    // Stored results are matched to activities by ActivityId; an activity without
                    // a shown result is skipped.
                    result = targetResultsVm.Results.FirstOrDefault(e => e.Value.ActivityId == member.Id);
                    if (result != null)
                        ScanStore.DeleteResult(result.Value);
                }

                // The same group is passed back into StartTargetScans through an async call, again
                // behind the compensator check, which loops back to the results panel when done.
                var asyncAction = new AsyncAction<ActivityGroup>(e => CheckCompensatorAndDoAction(()=>StartTargetScans(e)));

                asyncAction.Call(activityGroup);
            }
            else
            {
                // With no redo requested, the results panel is closed without showing the return
                // button.
                ReturnButton = false;
                PanelStack.Pop();
            }
        }

        protected virtual void OnTargetPickedCompleted(ObservableCollection<TargetScanListItem> definedTargetScans)
        {
            foreach (var scan in definedTargetScans)
            {
                // A pick for an existing target Id replaces the old entry, and the new one is
                // appended, so the replaced target moves to the end of the list.
                var item = DefinedTargetScans.FirstOrDefault(e => e.Target.Id == scan.Target.Id);
                if (item != null)
                    DefinedTargetScans.Remove(item);

                DefinedTargetScans.Add(scan);
            }

            var lastTarget = definedTargetScans.LastOrDefault();
            // The last picked scan becomes the selection; an empty pick leaves the selection
            // unchanged.
            if (lastTarget != null)
                SelectedTargetScan = lastTarget;

            TargetHeightChanged = false;
            var targetType = TargetTypeH.Tt;
            // Stores the chosen type as the default for later sessions and saves configuration.
            CurrentTargetTypeId = targetType.Id;
            Context.SaveConfiguration();
        }

        protected virtual void OnTargetPickedCompleted(Vector guessCenter)
        {
            // A null guess means no pick, so the list is left unchanged.
            if(guessCenter == null)
                return;

            // Only one laser target per name is kept; an earlier entry with the same TargetName is
            // removed first.
            var item = DefinedTargetScans.FirstOrDefault(e => e.Target.Id == TargetName);
            if (item != null)
                DefinedTargetScans.Remove(item);

            Target target = new Target(TargetName, TargetTypeH.Name, TargetTypeH.FitType, TargetTypeH.Diameter, TargetHeight, TargetTypeH.TargetOffset);
            RangeScanMode scanMode = GetRangeScanMode();

            // Laser picks are always defined on Face1 with the overview range scan mode from
            // _scanParameter.
            TargetScan targetScan = new TargetScan(target, Face.Face1, guessCenter, scanMode, CurrentEnvironmentalCorrection);
            TargetScanListItem definedTargetScan = new TargetScanListItem(Configuration, targetScan);

            DefinedTargetScans.Add(definedTargetScan);
            SelectedTargetScan = definedTargetScan;

            TargetHeightChanged = false;
            var targetType = TargetTypeH.Tt;
            CurrentTargetTypeId = targetType.Id;
            Context.SaveConfiguration();
        }

        protected RangeScanMode GetRangeScanMode()
        {
            return _scanParameter.OverviewRangeScanMode;
        }

        void OnTargetPickSourceChanged()
        {
            // Every source other than the red laser uses the camera.
            switch (TargetPickSource)
            {
                    case TargetPickSource.RedLaser:
                    StopCameraAndShowLaser();
                    break;
                    default:
                    StopLaserAndStartCamera();
                    break;
            }
        }

        public override void OnPanelTurnedInvisible()
        {
            // Leaving the panel while the laser is active turns the laser off and sends the
            // scanner home, so it does not stay on behind other panels.
            if (TargetPickSource == TargetPickSource.RedLaser )
                StopLaserAndStartCamera();
            base.OnPanelTurnedInvisible();
        }

        public override void OnPanelTurnedVisible()
        {
            // Coming back with the red laser selected turns the laser on again.
            if (TargetPickSource == TargetPickSource.RedLaser)
                StopCameraAndShowLaser();

            base.OnPanelTurnedVisible();
        }

        void StopCameraAndShowLaser()
        {
            var direction = ScanControl.GetCurrentLaserDirection();
            ScanControl.LaserPointer(true);
            // Keeps the current azimuth and passes 0 as the other angle, together with the second
            // value of the current laser direction.
            ScanControl.MoveLaser(new Direction(direction.Item1.Az, 0), direction.Item2);
        }

        void StopLaserAndStartCamera()
        {
            // The scanner is moved home before the laser pointer is switched off.
            ScanControl.MoveToHome(false);
            ScanControl.LaserPointer(false);
        }

    }
}
