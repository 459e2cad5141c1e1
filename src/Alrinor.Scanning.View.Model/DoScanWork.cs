/*
 * Runs the scanner's scan workflow from the view model: an optional check for a handle by
 * measuring distance, building and validating scan activities, running them one at a time behind
 * progress panels, and evaluating the results. It can then reopen a window where the user defines
 * further scan windows. Control moves through callbacks rather than return values: each step
 * either runs an activity group or pushes a panel, and continues in that run's completion action
 * or the panel's pop action. The steps share state through fields: a pending return action, the
 * recorded start laser position, a cached scan parameter, a flag for scan-window loops and a flag
 * raised by a failed-calculation notification. Control returns to the caller through
 * StorePositionAndJumpToDefiningWindows, which invokes the pending action once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

using Angle = Alrinor.Scanning.Angle;
using Face = Alrinor.Scanning.Face;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    public class DoScanWork : DoWorkAbs
    {
        /// <summary>
        /// Shared trace source for all instances. Dropped activities are logged with event id 1,
        /// and notifications with event id 0.
        /// </summary>
        private static readonly TraceSource TraceSource = new TraceSource("DOWORK");

        /// <summary>
        /// The last window definition the user confirmed. It is replaced only when a non-null
        /// definition reaches StorePositionAndJumpToDefiningWindows, so FenceSet and LastDefWindows
        /// keep reporting the earlier definition across runs that define nothing new.
        /// </summary>
        private IDefinedScans lastDefWindows;

        /// <summary>
        /// The caller's continuation for the current workflow. The first caller to set it wins,
        /// because later calls only fill it while it is null. StorePositionAndJumpToDefiningWindows
        /// takes it and clears it so it runs once.
        /// </summary>
        private Action reallyDoScanWorkAction;

        /// <summary>
        /// Despite its name, this is set when a CalculationFailed notification arrives during a
        /// run. RunScan resets it to false, and EvaluateResults reads it to decide whether to show
        /// the cubemap warning first.
        /// </summary>
        private bool hasSubscribedToErrorNotification;

        /// <summary>
        /// Face and direction captured by SetUserStartPosition, so that MoveToUserStartPosition can
        /// put the laser back where the user left it.
        /// </summary>
        private Face startStartFace;

        private Direction startStartDirection;

        /// <summary>
        /// True while the user is in a define-from-scan loop. EvaluateResults then reopens the scan
        /// viewer even when ActivateViewerAfterScan is off. It is cleared when control returns to
        /// the caller.
        /// </summary>
        private bool hasDefinedFewScans;

        /// <summary>
        /// Lazily built backing field for LocalScanParameter. DefinitionDoneTask resets it to null
        /// so that the next access rebuilds it.
        /// </summary>
        private ScanParameter localScanParameter;

        /// <summary>
        /// Token from EventManager.SubscribeNotification. Each end of a run passes it to
        /// Unsubscribe.
        /// </summary>
        private long subscribeNotification;
        private bool traverseMoved;

        public DoScanWork(IViewModelBaseAll viewModelBase) : base(viewModelBase)
        {
        }


        /// <summary>
        /// Entry point for a normal scan. It keeps any already pending return action and then goes
        /// through the handle check, setup and activity creation before scanning.
        /// </summary>
        public void RunScan(Action onReturn = null)
        {
            if (this.reallyDoScanWorkAction == null)
            {
                this.reallyDoScanWorkAction = onReturn;
            }
            this.DoScanTask();
        }

        /// <summary>
        /// Runs a prepared activity group in the scan preview panel. When that panel is popped, the
        /// laser returns to the recorded start position and the pending return action runs. With a
        /// null or empty group, this happens immediately.
        /// </summary>
        public void RunTargetScan(ActivityGroup activityGroup, Action onReturn = null)
        {
            if (this.reallyDoScanWorkAction == null)
            {
                this.reallyDoScanWorkAction = onReturn;
            }
            this.SetUserStartPosition();
            this.UseScanPreview(activityGroup, this.ReturnToUserStartPosition);
        }


        /// <summary>
        /// Opens the define-window-from-scan panel in pan mode over the given results. Windows
        /// defined there are scanned by DefinitionDoneTask once the panel is popped.
        /// </summary>
        public void ShowScanWindows(IEnumerable<RangeScanResult> results, RangeScanResult currentResult, Action onReturn = null)
        {
            var viewContext = this.ViewModel.Context;
            var scanParameter = this.LocalScanParameter;
            var enumerable = results;
            var rangeScanResult = currentResult;
            var viewerSettings = new ViewerSettings { InitialViewerMode = ViewerMode.Pan };
            var newWindowVM = new DefineScanWindowFromScanVM(viewContext, scanParameter, enumerable, rangeScanResult, viewerSettings);
            this.PushInteractiveWindow(newWindowVM, onReturn);
        }

        /// <summary>
        /// Same as ShowScanWindows but over a live camera image. Multiple selection, and so several
        /// detail scans, is allowed only when canDefineDetailScans is true.
        /// </summary>
        public void ShowCameraWindows(CameraSetting cameraSetting, ImageWhiteBalance imageWhiteBalance, bool canDefineDetailScans, Action onReturn = null)
        {
            var viewContext = Context;
            var scanParameter = this.LocalScanParameter;
            var localScanParameter = cameraSetting;
            var imageWhiteBalance1 = imageWhiteBalance;
            var liveViewerSettings = new ImageViewerSettings();
            liveViewerSettings.AllowMultipleSelection = canDefineDetailScans;
            var newWindowVM = new DefineScanWindowFromLiveImageVM(viewContext, scanParameter, localScanParameter, imageWhiteBalance1, liveViewerSettings);
            this.PushInteractiveWindow(newWindowVM, onReturn);
        }


        /// <summary>
        /// True only when a confirmed definition exists and it produced a defined window.
        /// </summary>
        public bool FenceSet()
        {
            return this.lastDefWindows != null && this.lastDefWindows.DefinedWindow != null;
        }

        /// <summary>
        /// Null both before any definition is stored and when the stored definition has no window.
        /// </summary>
        public HxWindow LastDefWindows
        {
            get
            {
                if (this.lastDefWindows == null)
                {
                    return null;
                }
                return this.lastDefWindows.DefinedWindow;
            }
        }

        public bool TraverseMoved
        {
            get { return this.traverseMoved; }
            private set { this.traverseMoved = value; }
        }

        /// <summary>
        /// Records onReturn only if no continuation is pending yet. When the panel is popped, its
        /// defined scans go to DefinitionDoneTask.
        /// </summary>
        private void PushInteractiveWindow(IDefinedScans newWindowVM, Action onReturn)
        {
            if (this.reallyDoScanWorkAction == null)
            {
                this.reallyDoScanWorkAction = onReturn;
            }
            Action action = () => this.DefinitionDoneTask(newWindowVM);
            Environment.PanelStack.Push(newWindowVM, action);
        }

        private void DoScanTask()
        {
            this.CheckHandleAndRunScan();
        }

        /// <summary>
        /// SetProjectAndSetup receives RunScanTask as its continuation, so the scan starts only
        /// after the project and setup are prepared for the current task type.
        /// </summary>
        private void PreScanTask()
        {
            var fieldOfViewType = ViewModelInterface.DefaultScanParameters.CurrentScanSetting.TaskType;
            this.SetProjectAndSetup(fieldOfViewType, this.RunScanTask);
        }

        /// <summary>
        /// Scans with the view model's default parameters as a single-element set.
        /// </summary>
        private void RunScanTask()
        {
            this.RunScanTask(new[] { ViewModelInterface.DefaultScanParameters });
        }

        /// <summary>
        /// Builds the activity list for every parameter set and runs it. The input is materialized
        /// once with ToArray, so a lazy Select from DefinitionDoneTask clones each parameter only
        /// one time. The method stops silently if the view model is gone, or if WaitForScanner
        /// returns false for any parameter's required scanner state.
        /// </summary>
        private void RunScanTask(IEnumerable<ScanParameter> scanParameters)
        {
            if (this.ViewModel == null)
            {
                return;
            }

            var scanParametersArray = scanParameters.ToArray();

            if (scanParametersArray.Any(scanParameter => !this.ViewModel.WaitForScanner(scanParameter.CurrentScanSetting.NeededScanControlState)))
            {
                return;
            }

            // All activities use the laser's current azimuth as their reference.
            var currentDirection = ViewModelInterface.ScanControl.GetCurrentLaserDirection();
            var laserAzimuth = currentDirection.Item1.Az;

            var currentSetup = Environment.ScanControl.GetCurrentSetup();
            // existingResult tells CreateActivities whether any earlier range result in the
            // current project and setup already holds Lwpos entries.
            var previouslyExistingResults = Environment.ScanStore.GetResults(currentSetup.ProjectId, currentSetup.Id).OfType<RangeScanResult>();

            var existingResult = previouslyExistingResults.Any(e => e.Lwpos.Any());

            var allActivities = new List<Activity>();

            foreach (var scanParameter in scanParametersArray)
            {
                // Lookup table availability is queried per parameter set, at its resolution and at
                // normal temperature.
                var lookupTableAvailable = Environment.ScanControl.IsLookupTableAvailable(
                    scanParameter.CurrentScanSetting.ResolutionInMmAt10Metters,
                    LookupTableTemperature.Normal);

                var activities = scanParameter.CreateActivities(laserAzimuth, ViewModel.CurrentEnvironmentalCorrection, lookupTableAvailable, existingResult, null);
                activities = this.FilterNotValidActivities(activities);
                allActivities.AddRange(activities);
            }
            // The activities run only after the view model's compensator check invokes this
            // action. If every activity was filtered out, RunScan receives an empty list and
            // returns control to the caller straight away.
            this.ViewModel.CheckCompensatorAndDoAction(() => this.RunScan(allActivities));
        }

        /// <summary>
        /// Keeps only activities whose validation reports enough time per point, including the two
        /// variants that carry only a warning. Every other status drops the activity and writes a
        /// trace warning.
        /// </summary>
        private List<Activity> FilterNotValidActivities(IEnumerable<Activity> activities)
        {
            var retVal = new List<Activity>();
            foreach (var activity in activities)
            {
                var validationStatus = this.Environment.ScanControl.ValidateScanParameters(activity);

                switch (validationStatus)
                {
                    case ValidationStatus.EnoughTimePerPoint:
                    case ValidationStatus.EnoughTimePerPointButWarningOutOfFov:
                    case ValidationStatus.EnoughTimePerPointButWarningResolutionNotSupported:
                        retVal.Add(activity);
                        continue;
                }
                TraceSource.TraceEvent(TraceEventType.Warning, 1, "FilterNotValidActivities activity Id: {0} removed from list because {1}", activity.Id, validationStatus);
            }

            return retVal;
        }


        /// <summary>
        /// Returns the preview panel, or null when there is nothing to run, in which case doWork is
        /// called directly. The panel is returned before the run starts, because the run waits
        /// until any required tilt calibration completes. The preview's Complet method receives run
        /// completion, and doWork runs when the panel is popped.
        /// </summary>
        public ScanPreviewProgressVM UseScanPreview(ActivityGroup activityGroup, Action doWork)
        {
            if (activityGroup == null || activityGroup.Members.Count == 0)
            {
                if (doWork != null)
                {
                    doWork();
                }

                return null;
            }

            var scanPreviewProgressVm = new ScanPreviewProgressVM(this.Context, activityGroup);
            this.CalibrateTiltCompensatorBefore(() => {
                var scanStoreConnection = this.Environment.ScanStoreConnection;
                this.Environment.ScanControl.Run(activityGroup, scanStoreConnection, scanPreviewProgressVm.Complet);
                this.Environment.PanelStack.Push(scanPreviewProgressVm, doWork);
            });

            return scanPreviewProgressVm;
        }

        /// <summary>
        /// Runs the activities one at a time by chaining a self-referencing action. Each activity's
        /// continuation collects the scanner's last results, then either advances the enumerator
        /// and calls the action again, or hands all collected results to EvaluateResults. The
        /// notification subscription and the start position are set up before the first activity.
        /// </summary>
        private void RunScan(IEnumerable<Activity> enumerable)
        {
            var enumerator = enumerable.GetEnumerator();

            var lastResults = new List<Result>();

            this.hasSubscribedToErrorNotification = false;
            this.subscribeNotification = this.ViewModelInterface.Environment.EventManager.SubscribeNotification(this.NotificationReceived);

            this.SetUserStartPosition();

            // The action is declared null before it is assigned, so the lambda can refer to itself
            // for the next step.
            Action action = null;
            action = () =>
                {
                    var item = enumerator.Current;
                    var groupName = string.Empty;
                    var activityGroup = new ActivityGroup(groupName, new[] { item });

                    var rangeScan = item as RangeScan;
                    if (rangeScan != null)
                    {
                        ScanPreviewProgressVM scanPreviewProgressVm = null;
                        // scanPreviewProgressVm is read inside the callback, which runs only after
                        // the panel is popped, and by then the assignment has completed. The group
                        // holds exactly one member, so the return value is not null here. A quit
                        // or cancel in the preview skips the remaining activities and goes
                        // straight to evaluation.
                        scanPreviewProgressVm = this.UseScanPreview(activityGroup, () => {
                            lastResults.AddRange(this.ViewModelInterface.Environment.ScanControl.GetLastResults().Values);
                            if (!scanPreviewProgressVm.QuitOrCancelAsked && enumerator.MoveNext())
                            {
                                action();
                                return;
                            }

                            this.EvaluateResults(lastResults);
                        });

                        // The GPS status text appears only in the simple main menu and only when
                        // the scanner reports a stored GPS position.
                        if (this.ViewModelInterface is MainMenuSimpleModeVM && this.Environment.ScanControl.GetLastGpsPositionEx() != null)
                        {
                            scanPreviewProgressVm.SetStatusTextBriefly(StringTable.Translate("Gps Position stored@StatusBar"));
                        }

                        return;
                    }

                    // Non-range activities run without a completion callback. The wait panel, and
                    // with it the continuation to the next activity, is pushed only when the run
                    // produced an execution context id. This branch does not check for quit or
                    // cancel.
                    this.ViewModelInterface.Environment.ScanControl.Run(activityGroup, this.ViewModelInterface.Environment.ScanStoreConnection, null);

                    if (activityGroup.LastExecutionContextId != Guid.Empty)
                    {
                        this.ViewModelInterface.PanelStack.Push(new WaitForTaskVM(this.Context, StringTable.Translate("Imaging@TitleBar"), activityGroup), () => {
                            lastResults.AddRange(this.ViewModelInterface.Environment.ScanControl.GetLastResults().Values);
                            if (enumerator.MoveNext())
                            {
                                action();
                                return;
                            }
                            this.EvaluateResults(lastResults);
                        });
                    }
                };
            // With no activities at all, the subscription is released and control returns to the
            // caller with no new window definition.
            if (enumerator.MoveNext())
            {
                action();
                return;
            }

            this.ViewModelInterface.Environment.EventManager.Unsubscribe(this.subscribeNotification);
            this.StorePositionAndJumpToDefiningWindows(null);
        }

        /// <summary>
        /// Continuation after a target scan: the laser goes back to where the user started, and
        /// control returns without storing a definition.
        /// </summary>
        private void ReturnToUserStartPosition()
        {
            this.MoveToUserStartPosition();
            this.StorePositionAndJumpToDefiningWindows(null);
        }

        /// <summary>
        /// The laser is always returned to the start position first. An empty result list or an
        /// aborted scanner state ends here after unsubscribing. On that path no continuation runs
        /// and reallyDoScanWorkAction stays set.
        /// </summary>
        private void EvaluateResults(List<Result> results)
        {
            this.MoveToUserStartPosition();

            var isAborted = this.Context.Environment.ScannerState.CheckFlag(ScanControlState.Aborted);
            if (results == null || results.Count == 0 || isAborted)
            {
                this.ViewModelInterface.Environment.EventManager.Unsubscribe(this.subscribeNotification);
                return;
            }

            var rangeScanResults = results.OfType<RangeScanResult>().ToArray();
            // Any intensity map other than "Default" is stored as a UserIntensityMap entry for
            // every range result of this run.
            if (this.Configuration.CurrentIntensityMap != "Default")
            {
                var intensityMap = this.Context.GetCurrentIntensityMap();
                foreach (var rangeScanResult in rangeScanResults)
                {
                    var id = rangeScanResult.Id;
                    var intensityMap1 = intensityMap;
                    var userIntensityMap = new UserIntensityMap(id, intensityMap1);
                    this.Environment.ScanStore.Update(rangeScanResult.ProjectId, userIntensityMap);
                }
            }

            var lastResult = rangeScanResults.LastOrDefault();

            // The scan viewer opens again when the user is in a define-from-scan loop, or when the
            // configuration asks for the viewer after a scan and the last range result succeeded.
            // Otherwise control returns to the caller.
            var showScanWindows = this.hasDefinedFewScans || (Context.Configuration.ActivateViewerAfterScan && lastResult != null && lastResult.State == ResultState.Success);

            // A CalculationFailed notification during the run inserts a warning box. CheckResults
            // runs only after the user confirms it.
            if (hasSubscribedToErrorNotification)
            {
                var messageBoxText = "Cubemap Generation Failed!";
                var message = "Saved cubemap may be incomplete.";
                Action action = () => this.ViewModelInterface.CheckResults(results, !showScanWindows ? (Action)(() => this.StorePositionAndJumpToDefiningWindows(null)) : (() => this.ShowScanWindows(lastResult)));
                MessageBoxVM.ShowOk(messageBoxText, message, Context, Environment.PanelStack, null, MessageBoxImage.Warning, action);
            }
            else
            {
                this.ViewModelInterface.CheckResults(results, !showScanWindows ? (Action)(() => this.StorePositionAndJumpToDefiningWindows(null)) : (() => this.ShowScanWindows(lastResult)));
            }

            this.ViewModelInterface.Environment.EventManager.Unsubscribe(subscribeNotification);
        }

        /// <summary>
        /// Reopens the scan viewer over every range result stored for the current setup, not only
        /// this run's results, with the given result as the current one. When the viewer is popped,
        /// its TraverseMoved value is copied before the new definition is handled.
        /// </summary>
        private void ShowScanWindows(RangeScanResult result)
        {
            var results = ViewModelInterface.Environment.ScanStore.GetResults(ViewModelInterface.Environment.ScanControl.GetCurrentSetup()).ToList();

            var viewContext = ViewModel.Context;
            var scanParameter = LocalScanParameter;
            var enumerable = results.OfType<RangeScanResult>();
            var rangeScanResult = result;
            var viewerSettings = new ViewerSettings { InitialViewerMode = ViewerMode.Pan };
            var newWindowVM = new DefineScanWindowFromScanVM(viewContext, scanParameter, enumerable, rangeScanResult, viewerSettings);
            this.ViewModelInterface.PanelStack.Push(newWindowVM, () => {
                this.TraverseMoved = newWindowVM.TraverseMoved;
                this.DefinitionDoneTask(newWindowVM);
            });
        }

        /// <summary>
        /// Item1 of the laser direction tuple is the direction and Item2 is the face. Both are kept
        /// for MoveToUserStartPosition.
        /// </summary>
        public void SetUserStartPosition()
        {
            var pos = ViewModelInterface.Environment.ScanControl.GetCurrentLaserDirection();
            this.startStartDirection = pos.Item1;
            this.startStartFace = pos.Item2;
        }

        /// <summary>
        /// The laser always homes first. It then moves to the recorded direction only if one
        /// exists, which is not the case before SetUserStartPosition or after Dispose.
        /// </summary>
        public void MoveToUserStartPosition()
        {
            this.Environment.ScanControl.MoveToHome(false);

            if (this.startStartDirection != null)
            {
                this.Environment.ScanControl.MoveLaser(this.startStartDirection, this.startStartFace);
            }
        }

        /// <summary>
        /// Built on first use: the owning TaskParameterBaseVM's parameter when the view model is
        /// one, or otherwise a clone of the default scan parameters.
        /// </summary>
        private ScanParameter LocalScanParameter
        {
            get
            {
                if (this.localScanParameter == null)
                {
                    var scanPreview = this.ViewModelInterface as TaskParameterBaseVM;
                    this.localScanParameter = scanPreview != null ? scanPreview.LocalScanParameter : this.Context.DefaultScanParameters.CloneT();
                }
                return this.localScanParameter;
            }
        }

        /// <summary>
        /// When the user defined scans, each defined window becomes a clone of the default
        /// parameters. It gets the definition's active scan setting, a custom field of view, the
        /// window's scan settings and the chosen start mode, and the clones are scanned through
        /// RunScanTask. When nothing was defined, the definition is stored and control returns to
        /// the caller.
        /// </summary>
        private void DefinitionDoneTask(IDefinedScans lastDefWindows)
        {
            if (lastDefWindows.DefinedScans != null && lastDefWindows.DefinedScans.Count > 0)
            {
                var defaultScanParameters = this.ViewModelInterface.DefaultScanParameters;
                this.localScanParameter = null;
                var scanParameters = lastDefWindows.DefinedScans.Select(e =>
                    {
                        var scanParameter = defaultScanParameters.CloneT();
                        scanParameter.ActiveScanSetting = lastDefWindows.ActiveScanSetting;

                        // Left and right are passed through Angle.UnsignedCircle before they
                        // become the field of view. Top and bottom are used unchanged.
                        var left = Angle.FromRadian(e.Window.Left).UnsignedCircle.Radian;
                        var right = Angle.FromRadian(e.Window.Right).UnsignedCircle.Radian;
                        var top = e.Window.Top;
                        var bottom = e.Window.Bottom;
                        scanParameter.SetCustomFieldOfView(left, right, top, bottom);
                        scanParameter.CurrentScanSetting.Change(e.ScanSettings);
                        scanParameter.CurrentScanSetting.TaskType = lastDefWindows.StartScanMode;
                        return scanParameter;
                    });
                // Only definitions made in the scan viewer start the loop: EvaluateResults then
                // reopens the viewer after these scans, until the user defines nothing.
                if (lastDefWindows is DefineScanWindowFromScanVM)
                {
                    this.hasDefinedFewScans = true;
                }
                this.RunScanTask(scanParameters);
                return;
            }

            this.StorePositionAndJumpToDefiningWindows(lastDefWindows);
        }

        /// <summary>
        /// The local parameter's active setting is reset to the configured resolution tab. The
        /// pending action is taken and cleared before it is invoked, so the action itself can start
        /// a new run with its own return action. The loop flag is cleared here as well.
        /// </summary>
        private void StorePositionAndJumpToDefiningWindows(IDefinedScans lastDefWindows)
        {
            this.LocalScanParameter.ActiveScanSetting = Configuration.SelectedResTab;

            var doWorkAction = this.reallyDoScanWorkAction;
            this.reallyDoScanWorkAction = null;
            this.hasDefinedFewScans = false;

            if (lastDefWindows != null)
            {
                this.lastDefWindows = lastDefWindows;
            }

            if (doWorkAction != null)
            {
                doWorkAction();
            }
        }

        private void CheckHandleAndRunScan()
        {
            if (Configuration.CheckHandleBeforeScan)
            {
                this.DoMeasureDistanceCheck();
            }
            else
            {
                this.PreScanTask();
            }
        }

        /// <summary>
        /// Checks for a handle only when the task type and field of view allow it. It measures one
        /// distance in Slope mode at the current azimuth and face, using a fixed 87.5-degree angle,
        /// and continues in RunMeasureDistanceTask. In every other case it goes straight to
        /// PreScanTask.
        /// </summary>
        private void DoMeasureDistanceCheck()
        {
            if (this.CanMeasureDistance(this.DefaultScanParameters))
            {
                if (this.ViewModel != null)
                {
                    this.ViewModel.IsCheckingHandle = true;
                }

                var temp = this.Environment.ScanControl.GetCurrentLaserDirection();
                var currentAzimuth = temp.Item1.Az;
                var currentFace = temp.Item2;
                var face = new Direction(currentAzimuth, Angle.FromDegree(87.5).Radian);
                // Without a view model, the measurement falls back to LsaCorrection.
                var environmentalCorrection = this.ViewModel != null ? this.ViewModel.CurrentEnvironmentalCorrection : EnvironmentalCorrection.LsaCorrection;
                var measureDistance = new MeasureDistance(face, currentFace, environmentalCorrection, RangeScanMode.Slope, 1);

                var activityGroup = new ActivityGroup("Measure Distance", new Activity[] { measureDistance });
                this.Environment.ScanControl.Run(activityGroup, this.Environment.ScanStoreConnection, x => this.RunMeasureDistanceTask(measureDistance));
                return;
            }
            this.PreScanTask();
        }

        /// <summary>
        /// Returns true only when CheckHandleBeforeScan is on, the task type is one of the four
        /// listed, and the field of view is Full.
        /// </summary>
        private bool CanMeasureDistance(ScanParameter scanParameter)
        {
            var taskType = scanParameter.CurrentScanSetting.TaskType;
            if (!this.Context.Configuration.CheckHandleBeforeScan)
            {
                return false;
            }

            switch (taskType)
            {
                case TaskType.Target_Scan:
                case TaskType.AcquireImages:
                case TaskType.Image_With_Target_Camera:
                case TaskType.Image_High_Accuracy:
                    if (scanParameter.FieldOfViewType != FieldOfViewType.Full)
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// A distance below 0.16 shows a warning, and confirming it still continues with
        /// PreScanTask. A missing result counts as no handle. Both branches clear IsCheckingHandle.
        /// </summary>
        private void RunMeasureDistanceTask(MeasureDistance measureDistance)
        {
            var measureDistanceResult = this.Environment.ScanControl.GetResult<MeasureDistanceResult>(measureDistance);
            if (measureDistanceResult != null && measureDistanceResult.Distance < 0.16)
            {
                Action yesAction = this.PreScanTask;
                var viewContext = this.Context;
                var panelStack = this.Environment.PanelStack;
                MessageBoxVM.ShowOk("Handle Detected!", "Please remove the handle before the scan process starts.", viewContext, panelStack, null, MessageBoxImage.Warning, yesAction);
                if (ViewModel != null)
                {
                    this.ViewModel.IsCheckingHandle = false;
                }
            }
            else
            {
                if (ViewModel != null)
                {
                    ViewModel.IsCheckingHandle = false;
                }
                this.PreScanTask();
            }
        }

        /// <summary>
        /// Runs the tilt calibration first only when the scanner configuration requires it and tilt
        /// compensation is Dynamic. After calibration, nextTask runs only once the results have
        /// been accepted.
        /// </summary>
        public void CalibrateTiltCompensatorBefore(Action nextTask = null)
        {
            var scannerConfiguration = this.Environment.ScanControl.GetConfiguration();
            if (scannerConfiguration.CompensatorCalibrationRequired && scannerConfiguration.TiltCompensation == TiltCompensation.Dynamic)
            {
                this.CalibrateTiltCompensator(c => this.ShowCheckAndAdjustResults(c, nextTask));
                return;
            }

            if (nextTask != null)
            {
                nextTask();
            }
        }

        /// <summary>
        /// Runs a single CaATiltCalibration activity without a scan store connection. The completed
        /// group is passed to nextTask.
        /// </summary>
        public void CalibrateTiltCompensator(Action<ActivityGroup> nextTask)
        {
            var caATiltCalibration = new CaATiltCalibration();
            var activityGroup = new ActivityGroup("Check And Adjust Tilt sensor calibration", new Activity[] { caATiltCalibration });
            this.Environment.ScanControl.Run(activityGroup, null, nextTask);
        }

        /// <summary>
        /// If the calibration result is missing, the chain stops here and nextAction never runs.
        /// Otherwise the change in each parameter is computed against the scanner's current
        /// check-and-adjust parameters of the same type. First throws if no parameter of that type
        /// exists.
        /// </summary>
        private void ShowCheckAndAdjustResults(ActivityGroup sender, Action nextAction)
        {
            var caATiltCalibration = sender.Activities.FirstOrDefault(e => e is CaATiltCalibration);
            var caATiltCalibrationResult = this.Environment.ScanControl.GetResult<CaATiltCalibrationResult>(caATiltCalibration);
            if (caATiltCalibrationResult == null)
            {
                return;
            }

            var previousCheckAndAdjustParameters = this.Environment.ScanControl.GetCheckAndAdjustParameters();
            var checkAndAdjustPi = new ObservableCollection<CaAKinematicParameter>();
            foreach (var result in caATiltCalibrationResult.CalibratedTiltParameters.Values)
            {
                var previous = previousCheckAndAdjustParameters.First(e => e.Type == result.Type);
                checkAndAdjustPi.Add(new CaAKinematicParameter(result.Type, result.Value - previous.Value));
            }

            // A change larger than 25 arc seconds in any parameter asks for confirmation.
            // Answering No passes a null action, so the calibration is not stored and the chain
            // stops.
            if (checkAndAdjustPi.Any(e => Mathematics.AngleHelper.Rad2ArcSec(Math.Abs(e.Value)) > 25))
            {
                MessageBoxVM.ShowYesNo(
                    "Confirmation",
                    "The variation in the tilt compensator parameters is larger than 25'' .\n\n Do you realy want to continue?",
                    this.Context,
                    this.Environment.PanelStack,
                    null,
                    MessageBoxImage.Warning,
                    () => this.ShowAcceptTiltCalibrationWindow(caATiltCalibrationResult, nextAction),
                    null);
                return;
            }

            ShowAcceptTiltCalibrationWindow(caATiltCalibrationResult, nextAction);
        }

        /// <summary>
        /// Also moves the laser back to the start position. It stores the calibrated parameters and
        /// clears CompensatorCalibrationRequired before calling yesAction, so the next
        /// CalibrateTiltCompensatorBefore skips the calibration.
        /// </summary>
        private void ShowAcceptTiltCalibrationWindow(CaATiltCalibrationResult caATiltCalibrationResult, Action yesAction)
        {
            this.MoveToUserStartPosition();

            var caAKinematicParameters = caATiltCalibrationResult.CalibratedTiltParameters.Values.Cast<CaAKinematicParameter>().ToList();
            this.Environment.ScanControl.SetCheckAndAdjustParameters(caAKinematicParameters);
            var scannerConfiguration = this.Environment.ScanControl.GetConfiguration();
            scannerConfiguration.CompensatorCalibrationRequired = false;
            this.Environment.ScanControl.SetConfiguration(scannerConfiguration);
            yesAction();
        }

        /// <summary>
        /// Clears the pending action and the start direction, so that after disposal
        /// MoveToUserStartPosition only homes the laser.
        /// </summary>
        public override void Dispose()
        {
            this.lastDefWindows = null;
            this.reallyDoScanWorkAction = null;
            this.startStartDirection = null;

            base.Dispose();
        }

        /// <summary>
        /// Every notification is traced. Only CalculationFailed sets the flag that EvaluateResults
        /// reads.
        /// </summary>
        private void NotificationReceived(object sender, Notification n)
        {
            TraceSource.TraceEvent(TraceEventType.Warning, 0, "Received Notification: {0}, Category {1}, Severity {2}.", n.Code, n.Category, n.Severity);
            if (n.Code == NotificationCode.CalculationFailed)
            {
                TraceSource.TraceEvent(TraceEventType.Warning, 0, "LWPO Generation Failed!!");
                this.hasSubscribedToErrorNotification = true;
            }
        }
    }
}
