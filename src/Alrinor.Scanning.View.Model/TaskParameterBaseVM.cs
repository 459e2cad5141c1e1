/*
 * Keeps a local scan parameter set in step with the scanner's current azimuth, the field-of-view
 * bounds, the range filter, the resolution settings and the estimated task durations, and exposes
 * them as bindable properties. The constructor loads the current setup and results, builds the
 * settings transformations, subscribes to environment, configuration and parameter events, and
 * starts a one-second timer that recomputes the azimuth from the device. Most parameter edits lead
 * to RecalculateRangeScanActivity. It rebuilds the range-scan activity and hands it, together with
 * an imaging activity, to two estimators whose callbacks set EstimatedTimeScan and
 * EstimatedTimeImaging. Those two values are combined by task type. OnPopPanel unsubscribes,
 * disposes the timer and transformations, and marks the instance popped so later recalculations
 * are skipped.
 */
namespace Alrinor.Scanning.View.Model
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.Measurement;
    using Alrinor.Scanning.View.Model.Scan.CamOri;
    using Alrinor.Scanning.View.Model.Scan.TaskParameters;

    /// <summary>
    /// ReloadCurrentSetup is virtual and is called from this constructor, so a subclass override
    /// runs before the subclass's own constructor body. Subclasses can also override
    /// ShowLiveCameraPanel, UpdateValues, OnCamOri, OnScanParametersChanged and FieldOfViewType.
    /// </summary>
    public abstract class TaskParameterBaseVM : ImageParametersVM, ICamOriVM, IChangeSettingsVM
    {
        #region Members
        /// <summary>
        /// Periodic timer whose callback asks for a fresh azimuth every second. OnPopPanel disposes
        /// it and sets it to null.
        /// </summary>
        private Timer delayedRecalculation;
        /// <summary>
        /// Pairs RecalcAzimuthDirectionFromDevice with OnOrientationAzValueResults, which applies
        /// the computed azimuth to CurrentAz. It is triggered by the timer and by UpdateView.
        /// </summary>
        private readonly AsyncFunc<double> calcOrientationAz;
        /// <summary>
        /// Last activity built by RecalculateRangeScanActivity. When it is null, ResolutionText is
        /// empty.
        /// </summary>
        protected RangeScan RangeScanActivity;
        /// <summary>
        /// Both estimators wrap ScanControl.GetEstimatedTime, but each sends its result to a
        /// different property, so the scan and imaging estimates never overwrite each other.
        /// </summary>
        private readonly AsyncFunc<Activity, TimeSpan?> calculateEstimatedTimeForScanActivity;
        private readonly AsyncFunc<Activity, TimeSpan?> calculateEstimatedTimeForImagingActivity;
        /// <summary>
        /// Set as the last step of OnPopPanel. Once it is true, RecalculateRangeScanActivity
        /// returns immediately, so events arriving after the pop build no activities.
        /// </summary>
        private bool isPopped;
        /// <summary>
        /// Null until the first power notification, which therefore always causes a recalculation.
        /// </summary>
        private PowerState? lastPowerState;
        /// <summary>
        /// Azimuth in radians. It is 0 until the first device result is applied. In Full mode the
        /// Left and Right getters return it, and in Custom mode unlocked bounds follow it.
        /// </summary>
        protected double CurrentAz;
        protected Setup CurrentSetup;
        /// <summary>
        /// Results of the current setup, read in the constructor and again in UpdateValues.
        /// </summary>
        protected List<Result> CurrentResults;
        private TimeSpan? estimatedTimeLastEstimateScan;
        private TimeSpan? estimatedTimeLastEstimateImaging;
        /// <summary>
        /// Cached copy of the overview range-scan mode. Its property setter pushes a change into
        /// both the standard and the custom transformation.
        /// </summary>
        private RangeScanMode overviewRangeScanMode;
        /// <summary>
        /// Changed only through the AllowEditLeft/AllowEditRight setters, which
        /// CheckPropertyChanged drives from the lock state.
        /// </summary>
        private bool allowEditLeft, allowEditRight;
        /// <summary>
        /// In Custom mode, a side whose lock is off follows CurrentAz (see
        /// OnOrientationAzValueResults and CheckPropertyChanged).
        /// </summary>
        private bool lockLeft, lockRight;
        private IQualityCalulations qualityCalc;
        /// <summary>
        /// Combined estimate chosen by task type in UpdateEstimatedTimeScanAndOrImaging.
        /// </summary>
        private TimeSpan? estimatedTimeScanAndOrImaging;
        private ScanSettingsTransformation customSettingsTransformation;
        private ScanSettingsTransformation standardSettingsTransformation;
        private ScanSettingsTransformation detailSettingsTransformation;

        /// <summary>
        /// Used only to detect a change between two power notifications. An active external supply
        /// takes precedence over the battery states.
        /// </summary>
        private enum PowerState
        {
            External = 0,
            IntBatteriesWarm = 1,
            IntBatteriesCold = 2
        }
        #endregion

        #region Initialisation
        /// <summary>
        /// The order of steps matters. qualityCalc must exist before
        /// ConfigureSettingsTransformationWindows passes it to the factory. The estimators must
        /// exist before the final RecalculateRangeScanActivity, whose null checks would otherwise
        /// skip both estimates.
        /// </summary>
        protected TaskParameterBaseVM(IViewContext context, ScanParameter scanParameter)
            : base(context, scanParameter)
        {
            // The same calculator instance is passed to every transformation created by
            // ConfigureSettingsTransformationWindows and InitializeSettingsTransformation.
            this.qualityCalc = QualityCalulationsFactory.Create(this.Environment.ScannerType);
            this.calcOrientationAz = new AsyncFunc<double>(this.RecalcAzimuthDirectionFromDevice, this.OnOrientationAzValueResults);
            this.calculateEstimatedTimeForScanActivity = new AsyncFunc<Activity, TimeSpan?>(this.ScanControl.GetEstimatedTime, this.OnCalculatedEstimatedTimeForScanActivityResult);
            this.calculateEstimatedTimeForImagingActivity = new AsyncFunc<Activity, TimeSpan?>(this.ScanControl.GetEstimatedTime, this.OnCalculatedEstimatedTimeForImagingActivityResult);
            // Must run before the next line, because GetResults takes CurrentSetup.
            // RetOnWriteProtect and RecalcAzimuthDirectionFromDevice also read CurrentSetup.
            this.ReloadCurrentSetup();
            this.CurrentResults = this.ScanStore.GetResults(this.CurrentSetup).ToList();
            this.overviewRangeScanMode = this.LocalScanParameter.OverviewRangeScanMode;
            // Runs before the PropertyChanged subscription below, so any change it makes to
            // LocalScanParameter, such as switching the active setting to Standard, does not reach
            // OnScanParametersChanged. The single recalculation at the end of the constructor
            // covers such changes.
            this.ConfigureSettingsTransformationWindows();

            // These four subscriptions are removed in OnPopPanel. The two added in OnPushPanel are
            // removed there as well.
            this.Environment.ConnectedExternalCameraEvent += this.CamConnectEvt;
            this.Environment.PowerInfoChanged += this.OnPowerStateChanged;
            this.Configuration.CameraSettingsChanged += this.OnConfigurationCameraSettingChanged;
            this.LocalScanParameter.PropertyChanged += this.OnScanParametersChanged;

            // the azimuth follows the scanner's current direction
            this.delayedRecalculation = new Timer(this.OnCalcOrientationAzValueResult, null, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
            // Produces the first activity and the first time estimates, using CurrentAz, which is
            // still 0 at this point.
            this.RecalculateRangeScanActivity();
        }

        /// <summary>
        /// Applies the resolution tab now shown (<see cref="ViewConfiguration.SelectedResTab"/>) and renews what depends on it.
        /// </summary>
        protected void LoadStoredTabPos()
        {
            // The active setting is written first because RecalculateRangeScanActivity reads
            // ActiveScanSetting to choose which setting to build. RefreshResolution then notifies
            // the views of the new indices and estimate.
            this.LocalScanParameter.ActiveScanSetting = this.Configuration.SelectedResTab;
            this.RecalculateRangeScanActivity();
            this.RefreshResolution();
        }

        /// <summary>
        /// Called from the constructor and from OnConfigurationSaved, so both the custom and the
        /// standard transformation are rebuilt each time the configuration is saved.
        /// </summary>
        private void ConfigureSettingsTransformationWindows()
        {
            // The current distance unit is captured once and passed to both factory calls.
            var ut = this.Configuration.DistanceUnit;

            this.CustomSettingsTransformation = ScanSettingsTransformationFactory.Create(this.LocalScanParameter, ScanSettingType.Custom, this.qualityCalc, ut);
            // Only the custom transformation has sensor-board verification switched on.
            this.CustomSettingsTransformation.LetSensorBoardVerifyChanges = true;

            // Detaches the handler from the previous standard instance before it is replaced, so
            // that instance no longer raises HasResolution0mm8 notifications here. On the first
            // call the field is still null.
            if (this.StandardSettingsTransformation != null)
            {
                this.StandardSettingsTransformation.PropertyChanged -= this.StandardSettingsTransformation_PropertyChanged;
            }
            this.StandardSettingsTransformation = ScanSettingsTransformationFactory.Create(this.LocalScanParameter, ScanSettingType.Standard, this.qualityCalc, ut);
            this.StandardSettingsTransformation.PropertyChanged += this.StandardSettingsTransformation_PropertyChanged;

            // Custom cannot stay active while the overview mode is SupportV2 or
            // ExtendedPrecisionOn. For example, Custom with ExtendedPrecisionOn switches to
            // Standard, and the resolution clamp below then applies.
            if (this.LocalScanParameter.ActiveScanSetting == ScanSettingType.Custom)
            {
                if (this.LocalScanParameter.OverviewRangeScanMode == RangeScanMode.SupportV2 || 
                    this.LocalScanParameter.OverviewRangeScanMode == RangeScanMode.ExtendedPrecisionOn)
                {
                    this.LocalScanParameter.ActiveScanSetting = ScanSettingType.Standard;
                }
            }

            // Keeps the standard resolution index within MinResolutionIndex..MaxResolutionIndex.
            // For example, if the index is 7 and the maximum is 5 because the 0.8 mm feature is
            // absent, the index becomes 5.
            if (this.LocalScanParameter.ActiveScanSetting == ScanSettingType.Standard)
            {
                if (this.StandardSettingsTransformation.ResolutionIndex > this.MaxResolutionIndex)
                {
                    this.StandardSettingsTransformation.ResolutionIndex = this.MaxResolutionIndex;
                }
                else if (this.StandardSettingsTransformation.ResolutionIndex < this.MinResolutionIndex)
                {
                    this.StandardSettingsTransformation.ResolutionIndex = this.MinResolutionIndex;
                }
            }

            // The detail transformation is created last, after the active setting has been
            // settled.
            this.InitializeSettingsTransformation();
        }
        #endregion
        #region Configurationhandling and helper functions
        /// <summary>
        /// Every property name other than the two boundary cases below recalculates. A boundary
        /// also recalculates when the opposite lock is on; for example, a CustomLeft change with
        /// LockRight true does recalculate.
        /// </summary>
        protected virtual void OnScanParametersChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "CustomLeft" && !LockRight) // Sensorhaus have only changed the CusotmLeft boundary because locking is not activated
            {
                return;
            }
            if (args.PropertyName == "CustomRight" && !LockLeft) // Sensorhaus have only changed the CusotmRight boundary because locking is not activated
            {
                return;
            }

            this.RecalculateRangeScanActivity();
        }

        /// <summary>
        /// The camera field-of-view command is always enabled.
        /// </summary>
        public bool OnCanCamera()
        {
            return true;
        }

        /// <summary>
        /// Pushes the camera field-of-view panel. The callback runs when that panel is popped and
        /// applies the selection only when the panel reached Finished.
        /// </summary>
        public void OnCamera()
        {
            var result = new DefineFieldOfViewOfCameraVM(this.Context, this.DefaultScanParameters);
            PanelStack.Push(
                result,
                () =>
                {
                    if (result.State == DefineFieldOfViewOfCameraVM.EState.Finished)
                    {
                        FieldOfViewType = FieldOfViewType.Custom;
                        // Both locks are set first so the selected azimuths stay fixed. The
                        // top-left vector then gives left and top, and the bottom-right vector
                        // gives right and bottom, all written in one call.
                        LockLeft = true;
                        LockRight = true;
                        var tl = result.SelectedVectorTopLeft.Direction;
                        var br = result.SelectedVectorButtomRight.Direction;
                        ChangeLRTBwithOneEvent(tl.Az, br.Az, tl.El, br.El);
                    }
                });
        }

        /// <summary>
        /// Sets both locks to the same value. When either lock differs, both notifications are
        /// raised; for example, left true, right false and newVal true raises LockLeft and
        /// LockRight.
        /// </summary>
        protected void SetLeftRightLock(bool newVal)
        {
            if (this.lockLeft != newVal || this.lockRight != newVal)
            {
                this.lockLeft = this.lockRight = newVal;
                OnPropertyChanged("LockLeft");
                OnPropertyChanged("LockRight");
            }
        }

        /// <summary>
        /// Returns without saving if the camera is not initialized or the scanner does not reach
        /// Idle. Otherwise the local parameters are saved before the live camera panel opens.
        /// </summary>
        public void OnSelectFieldOfView()
        {
            if (!this.OnCanSelectFieldOfView())
            {
                return;
            }
            if (!this.WaitForScanner(ScanControlState.Idle))
            {
                return;
            }
            this.SaveConfig(this.LocalScanParameter);

            this.ShowLiveCameraPanel();
        }

        /// <summary>
        /// When the camera windows close, the callback first refreshes values and then copies the
        /// fence into a locked Custom field of view, but only if a fence was set.
        /// </summary>
        protected virtual void ShowLiveCameraPanel()
        {
            var scanner = new DoScanWork(this);

            scanner.ShowCameraWindows(
                this.CameraSettingInternal,
                this.ImageWhiteBalance,
                true,
                () =>
                {
                    this.UpdateValues();

                    if (scanner.FenceSet())
                    {
                        this.SetDefWindowValues(scanner.LastDefWindows);
                    }
                });
        }

        /// <summary>
        /// Requires the CameraInitialized flag with no error.
        /// </summary>
        public bool OnCanSelectFieldOfView()
        {
            return this.ScannerState.CheckFlagAndNoError(ScanControlState.CameraInitialized);
        }

        /// <summary>
        /// Locks both sides and switches to Custom before writing the bounds, so the window's left
        /// and right are not overwritten by CurrentAz. All four bounds go through
        /// ChangeLRTBwithOneEvent.
        /// </summary>
        protected void SetDefWindowValues(HxWindow defWin)
        {
            this.SetLeftRightLock(true);
            this.FieldOfViewType = FieldOfViewType.Custom;
            this.ChangeLRTBwithOneEvent(defWin.Left, defWin.Right, defWin.Top, defWin.Bottom);
        }

        /// <summary>
        /// select chooses where the measured distance goes: "MinRange" or "MaxRange" sets the
        /// filter bound, and any other value, including the default empty string, goes to the
        /// tab-dependent handling.
        /// </summary>
        public void OnMeasureDistance(string select = "")
        {
            if (!this.WaitForScanner(ScanControlState.Idle))
            {
                return;
            }
            var result = new MeasureDistanceVM(
                this.Context, 
                this.CameraSettingInternal, 
                this.ImageWhiteBalance);

            PanelStack.Push(result, () => this.HandlerMeasureDistance(result.MeasureDistanceResult, select));
        }

        /// <summary>
        /// A null result, or any state other than Success, leaves every value unchanged.
        /// </summary>
        private void HandlerMeasureDistance(MeasureDistanceResult measureDistanceResult, string select)
        {
            if (measureDistanceResult == null)
            {
                return;
            }

            // The distance is in meters, as shown by the DistanceFromMeter conversions. MinRange
            // and MaxRange store it without conversion.
            var newDistance = measureDistanceResult.Distance;
            if (measureDistanceResult.State == ResultState.Success)
            {
                switch (select)
                {
                    case "MinRange":
                        // The MinRange setter ignores negative or unchanged values, but the
                        // notification here is raised either way.
                        this.MinRange = newDistance;
                        this.OnPropertyChanged("MinRange");
                        break;

                    case "MaxRange":
                        this.MaxRange = newDistance;
                        this.OnPropertyChanged("MaxRange");
                        break;

                    default:
                        // On the Standard tab the distance is only shown in a message. On the
                        // Custom tab it is written into the custom transformation. On any other
                        // tab nothing happens.
                        if (this.Configuration.SelectedResTab == ScanSettingType.Standard)
                        {
                            string distanceNumber;
                            // The text is formatted before the validity check, so an unlisted
                            // decimals or unit value throws even for an invalid measurement. For
                            // example, 12.3456 m with Two decimals and Meter gives "12.35 m".
                            switch (this.Configuration.DistanceDecimals)
                            {
                                case UnitDecimals.Zero:
                                    distanceNumber = string.Format("{0:F0}", ViewUnitConversions.DistanceFromMeter(newDistance));
                                    break;
                                case UnitDecimals.One:
                                    distanceNumber = string.Format("{0:F1}", ViewUnitConversions.DistanceFromMeter(newDistance));
                                    break;
                                case UnitDecimals.Two:
                                    distanceNumber = string.Format("{0:F2}", ViewUnitConversions.DistanceFromMeter(newDistance));
                                    break;
                                case UnitDecimals.Three:
                                    distanceNumber = string.Format("{0:F3}", ViewUnitConversions.DistanceFromMeter(newDistance));
                                    break;
                                case UnitDecimals.Four:
                                    distanceNumber = string.Format("{0:F4}", ViewUnitConversions.DistanceFromMeter(newDistance));
                                    break;
                                default:
                                    throw new NotImplementedException(this.Configuration.DistanceDecimals.ToString());
                            }

                            string unit;
                            switch (this.Configuration.DistanceUnit)
                            {
                                case DistanceUnit.FeetUS:
                                    unit = "ft";
                                    break;
                                case DistanceUnit.FeetInt:
                                    unit = "fi";
                                    break;
                                case DistanceUnit.Meter:
                                    unit = "m";
                                    break;
                                default:
                                    throw new NotImplementedException(this.Configuration.DistanceUnit.ToString());
                            }
                            // The threshold is compared in meters before conversion; for example,
                            // 0.005 produces the "not valid" message. The break leaves the select
                            // switch.
                            if (newDistance <= 0.01)
                            {
                                this.MessageBoxOk("Information", "Distance measurement not valid.", MessageBoxImage.Information);
                                break;
                            }

                            string measure = string.Format("{0} {1}", distanceNumber, unit);
                            this.MessageBoxOk("Information", "Measured Distance: " + measure, MessageBoxImage.Information);
                        }
                        else if (this.Configuration.SelectedResTab == ScanSettingType.Custom)
                        {
                            if (newDistance <= 0.01)
                            {
                                this.MessageBoxOk("Information", "Distance measurement not valid.", MessageBoxImage.Information);
                                break;
                            }

                            // Converted into the configured display unit before being handed to
                            // the custom transformation.
                            this.CustomSettingsTransformation.Distance = ViewUnitConversions.DistanceFromMeter(newDistance);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Distance measurement requires the scanner to be Idle with no error.
        /// </summary>
        public bool OnCanMeasureDistance()
        {
            return this.ScannerState.CheckFlagAndNoError(ScanControlState.Idle);
        }

        public bool OnCanDefineScaleFactor()
        {
            return true;
        }

        /// <summary>
        /// Pushes the scale factor panel with no completion callback.
        /// </summary>
        public void OnDefineScaleFactor()
        {
            var tmp = new ScaleFactorVM(this.Context);
            PanelStack.Push(tmp);
        }

        /// <summary>
        /// Enabled only when UsableExternalCamera reports a usable external camera.
        /// </summary>
        public bool OnCanCamOri()
        {
            return UsableExternalCamera();
        }

        /// <summary>
        /// Aborts when the command is disabled or the project's USB storage is write-protected.
        /// Otherwise the configuration is saved before the wizard runs, and UpdateValues is passed
        /// as its completion action.
        /// </summary>
        public virtual void OnCamOri()
        {
            if (!this.OnCanCamOri())
            {
                return;
            }
            if (this.RetOnWriteProtect())
            {
                return;
            }

            this.Context.SaveConfiguration();

            var camOriWizzard = new CamOriWizzard(this, this.CurrentSetup);
            camOriWizzard.Run(this.UpdateValues);
        }

        /// <summary>
        /// A non-empty tabName preselects that tab in the settings panel. A write-protected
        /// external project stops the command before anything is saved.
        /// </summary>
        public void OnChangeSettings(string tabName = null)
        {
            if (this.RetOnWriteProtect())
            {
                return;
            }

            // settings shouldn't be saved if settings panels were canceled
            var local = this.LocalScanParameter.CloneT();
            this.SaveConfig(local);

            var result = new SettingsVM(this.Context);
            if (!string.IsNullOrEmpty(tabName))
            {
                result.TabName = tabName;
            }
            PanelStack.Push(result);
        }

        /// <summary>
        /// Reloads the results for CurrentSetup, then overwrites the local detail scan setting with
        /// every field of the default detail setting through one Change call.
        /// </summary>
        public virtual void UpdateValues()
        {
            this.CurrentResults = this.ScanStore.GetResults(CurrentSetup).ToList();

            var def = this.DefaultScanParameters.DetailScanSetting;
            this.LocalScanParameter.DetailScanSetting.Change(
                def.Distance, def.HorizontalResolution, def.VerticalResolution, 
                def.ResolutionType, def.QualityType, def.ResolutionReferenceDistance, def.RangeScanMode);
        }

        /// <summary>
        /// When no standard transformation exists yet, both standard resolutions are set to 0.05
        /// directly. The method also triggers an azimuth recomputation and resolution-text and
        /// range-mode notifications.
        /// </summary>
        public override void UpdateView()
        {
            if (StandardSettingsTransformation == null)
            {
                LocalScanParameter.StandardScanSetting.HorizontalResolution = 0.05;
                LocalScanParameter.StandardScanSetting.VerticalResolution = 0.05;
            }
            calcOrientationAz.Call();
            OnPropertyChanged("ResolutionText");
            this.OnPropertyChanged("RangeModeIndex");
        }

        /// <summary>
        /// The central refresh, reached from the constructor, parameter, camera, power and
        /// configuration events. It builds a new activity from CurrentAz and the active setting,
        /// then starts both time estimates.
        /// </summary>
        internal void RecalculateRangeScanActivity()
        {
            if (this.isPopped)
            {
                // A popped instance has already disposed its timer and transformations, so nothing
                // is rebuilt.
                Tracer.TraceEvent(TraceEventType.Warning, 0, "TaskParameterBaseVM {0} already popped - cancel estimate times", this.GetHashCode());
                return;
            }

            var type = LocalScanParameter.ActiveScanSetting;
            Tracer.TraceInformation("Estimate time for active scan Setting: {0}", type);
            
            // The lookup-table check uses the current setting's resolution at 10 m and the
            // Temperatures20 table. Its result goes into activity creation.
            var lookupTableAvailable = this.Environment.ScanControl.IsLookupTableAvailable(
                this.LocalScanParameter.CurrentScanSetting.ResolutionInMmAt10Metters, LookupTableTemperature.Temperatures20);

            this.RangeScanActivity = this.LocalScanParameter.CreateRangeScanActivity(
                    CurrentAz, type, lookupTableAvailable, false, null, this.CurrentEnvironmentalCorrection);

            if (this.RangeScanActivity != null)
            {
                // A degenerate activity (no azimuth steps, or at most one elevation step) is only
                // logged. It is still kept and still estimated.
                if (this.RangeScanActivity.NumAz == 0 || this.RangeScanActivity.NumEl <= 1)
                {
                    ViewModelBase.Tracer.TraceEvent(TraceEventType.Error, 0, "Invalid RangeScan Activity: NumAz = 0 or NumEl <= 1");
                }
            }

            // For the detail setting no scan estimate is requested, so EstimatedTimeScan keeps
            // whatever value it last had.
            if (this.calculateEstimatedTimeForScanActivity != null && type != ScanSettingType.DetailScanSetting)
            {
                // do the estimation for the activity even if it was null, so we know that we should recalculate when the activity changes
                this.calculateEstimatedTimeForScanActivity.Call(this.RangeScanActivity);
            }

            if (this.calculateEstimatedTimeForImagingActivity != null)
            {
                // The imaging activity uses the external camera when one is connected, and the
                // internal camera otherwise.
                var isWithHM = this.Environment.ConnectedExternalCamera != null;
                var imagingActivity = this.LocalScanParameter.CreateImagingActivity(
                    this.CurrentAz, isWithHM ? CameraType.External : CameraType.Internal);
                // do the estimation for the activity even if it was null, so we know that we should recalculate when the activity changes
                this.calculateEstimatedTimeForImagingActivity.Call(imagingActivity);
            }
        }

        /// <summary>
        /// The setter notifies and recombines only on an actual change. Assigning null clears the
        /// estimate.
        /// </summary>
        public TimeSpan? EstimatedTimeScan
        {
            get
            {
                return this.estimatedTimeLastEstimateScan;
            }
            set
            {
                if (this.estimatedTimeLastEstimateScan != value)
                {
                    this.estimatedTimeLastEstimateScan = value;
                    this.OnPropertyChanged("EstimatedTimeScan");
                    this.UpdateEstimatedTimeScanAndOrImaging();
                }
            }
        }

        public TimeSpan? EstimatedTimeImaging
        {
            get
            {
                return this.estimatedTimeLastEstimateImaging;
            }
            set
            {
                if (this.estimatedTimeLastEstimateImaging != value)
                {
                    this.estimatedTimeLastEstimateImaging = value;
                    this.OnPropertyChanged("EstimatedTimeImaging");
                    this.UpdateEstimatedTimeScanAndOrImaging();
                }
            }
        }

        /// <summary>
        /// Picks which estimate the task type needs. For example, PointMulti with imaging 2 min and
        /// scan 5 min gives 7 min, and if either part is null the sum is null. Unlisted task types
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        private void UpdateEstimatedTimeScanAndOrImaging()
        {
            TimeSpan? estimatedTime;
            switch (ScanMode)
            {
                case TaskType.PointSingle:
                case TaskType.Component:
                    estimatedTime = this.estimatedTimeLastEstimateScan;
                    break;
                case TaskType.AcquireImages:
                    estimatedTime = this.estimatedTimeLastEstimateImaging;
                    break;
                case TaskType.PointMulti:
                case TaskType.AlignMultiPoint:
                    {
                        var val1 = this.estimatedTimeLastEstimateImaging;
                        var val2 = this.estimatedTimeLastEstimateScan;
                        estimatedTime = val1 != null && val2 != null ? val1.Value + val2.Value : (TimeSpan?)null;
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The notification is raised here because the private setter below raises none.
            if (this.EstimatedTimeScanAndOrImaging != estimatedTime)
            {
                this.EstimatedTimeScanAndOrImaging = estimatedTime;
                this.OnPropertyChanged("EstimatedTimeScanAndOrImaging");
            }
        }

        public TimeSpan? EstimatedTimeScanAndOrImaging
        {
            get
            {
                return this.estimatedTimeScanAndOrImaging;
            }

            private set
            {
                this.estimatedTimeScanAndOrImaging = value;
            }
        }

        /// <summary>
        /// The camera-properties argument is not used. The camera type, settings and imaging tab
        /// are refreshed first, then the estimates are recalculated, because the imaging activity
        /// depends on whether an external camera is connected.
        /// </summary>
        protected void CamConnectEvt(ExtCameraProperties dummy)
        {
            OnPropertyChanged("Environment");
            OnPropertyChanged("Configuration");
            UpdateCameraType();
            UpdateCameraSettingExternal();
            OnPropertyChangedImagingTab();
            RecalculateRangeScanActivity();
        }

        /// <summary>
        /// Changes smaller than 0.001 degree are ignored. For example, CurrentAz 1.0 rad and a new
        /// value of 1.00001 rad differ by about 0.00057 degree, so nothing changes and no
        /// notifications are raised.
        /// </summary>
        private void OnOrientationAzValueResults(double azValue)
        {
            if (System.Math.Abs((Angle.FromRadian(CurrentAz) - Angle.FromRadian(azValue)).Degree) < 0.001)
            {
                return; // do nothing if orientation is unchanged
            }

            CurrentAz = azValue;
            // In Full mode the Left and Right getters return CurrentAz, so only notifications are
            // needed. In Custom mode only unlocked sides are moved. Other view types update
            // CurrentAz alone.
            switch (FieldOfViewType)
            {
                case FieldOfViewType.Full:
                    OnPropertyChanged("Left");
                    OnPropertyChanged("Right");
                    break;

                case FieldOfViewType.Custom:
                    // in custom mode unlocked Left and Right follow CurrentAz
                    if (!this.LockLeft)
                    {
                        this.Left = this.CurrentAz;
                    }
                    if (!this.LockRight)
                    {
                        this.Right = this.CurrentAz;
                    }
                    break;
            }

            OnPropertyChanged("ResolutionText");
        }

        /// <summary>
        /// Stores the changed camera setting in the matching local slot. Other camera types are
        /// ignored.
        /// </summary>
        private void OnConfigurationCameraSettingChanged(CameraType type, CameraSetting cameraSetting)
        {
            switch (type)
            {
                case CameraType.External:
                    this.LocalScanParameter.CameraSettingExternal = cameraSetting;
                    break;
                case CameraType.Internal:
                    this.LocalScanParameter.CameraSettingInternal = cameraSetting;
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region IViewModel Members

        /// <summary>
        /// These two subscriptions are added per push and removed at the start of OnPopPanel.
        /// </summary>
        public override void OnPushPanel()
        {
            base.OnPushPanel();
            Configuration.CurrentProjectIdChanged += this.OnConfigurationCurrentProjectIdChanged;
            Environment.MeasurementControlSetMeasurementParametersEvent += OnMeasurementControlSetMeasurementParameters;
        }

        /// <summary>
        /// All six subscriptions are removed before anything else, the local parameters are saved
        /// only when ReturnButton is set, and the timer and both transformations are disposed.
        /// isPopped is set after the base call.
        /// </summary>
        public override void OnPopPanel(ref bool refusePopping)
        {
            this.Environment.MeasurementControlSetMeasurementParametersEvent -= this.OnMeasurementControlSetMeasurementParameters;
            this.Configuration.CurrentProjectIdChanged -= this.OnConfigurationCurrentProjectIdChanged;
            this.Environment.ConnectedExternalCameraEvent -= this.CamConnectEvt;
            this.Environment.PowerInfoChanged -= this.OnPowerStateChanged;
            this.Configuration.CameraSettingsChanged -= this.OnConfigurationCameraSettingChanged;
            this.LocalScanParameter.PropertyChanged -= this.OnScanParametersChanged;

            if (this.ReturnButton)
            {
                this.SaveConfig(this.LocalScanParameter);
            }

            this.delayedRecalculation.Dispose();
            this.delayedRecalculation = null;

            this.CustomSettingsTransformation.Dispose();
            this.StandardSettingsTransformation.Dispose();

            base.OnPopPanel(ref refusePopping);

            this.isPopped = true;
        }

        /// <summary>
        /// An active external supply gives External whatever the batteries report. Otherwise, one
        /// active cold battery is enough for IntBatteriesCold. The estimates are recomputed on the
        /// first notification and on each change, and the stored state is updated every time.
        /// </summary>
        private void OnPowerStateChanged(PowerInfo data)
        {
            bool extBatteryActive = data.External.Active;
            bool internalBatteryCold = (data.IntBattery1.Active && data.IntBattery1.Cold) || (data.IntBattery2.Active && data.IntBattery2.Cold);
            var newPowerState = extBatteryActive ? PowerState.External : internalBatteryCold ? PowerState.IntBatteriesCold : PowerState.IntBatteriesWarm;

            if (!this.lastPowerState.HasValue || newPowerState != this.lastPowerState)
            {
                this.RecalculateRangeScanActivity();
            }

            this.lastPowerState = newPowerState;
        }

        /// <summary>
        /// Only OverviewRangeScanMode changes affect HasResolution0mm8, so all other names are
        /// ignored.
        /// </summary>
        private void StandardSettingsTransformation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "OverviewRangeScanMode")
            {
                return;
            }

            OnPropertyChanged("HasResolution0mm8");
        }

        /// <summary>
        /// The parameter handler is detached while the base reloads the configuration, so changes
        /// made by the base handler do not reach OnScanParametersChanged. One recalculation at the
        /// end covers them, after the transformations have been rebuilt.
        /// </summary>
        protected override void OnConfigurationSaved(object sender, EventArgs e)
        {
            this.LocalScanParameter.PropertyChanged -= this.OnScanParametersChanged;
            base.OnConfigurationSaved(sender, e);
            this.LocalScanParameter.PropertyChanged += this.OnScanParametersChanged;

            // Going through the property pushes a changed mode into both existing transformations
            // before ConfigureSettingsTransformationWindows replaces them.
            this.OverviewRangeScanMode = this.LocalScanParameter.OverviewRangeScanMode;

            this.ConfigureSettingsTransformationWindows();
            this.RecalculateRangeScanActivity();
        }

        /// <summary>
        /// When the local parameters already match the defaults under EqualsRegardingField360,
        /// nothing happens. Otherwise the configuration-saved path reloads everything, and the
        /// Refresh helpers renotify the bound properties.
        /// </summary>
        private void OnMeasurementControlSetMeasurementParameters(SetMeasurementParametersEventArgs e)
        {
            if (this.LocalScanParameter.EqualsRegardingField360(DefaultScanParameters))
            {
                Tracer.TraceInformation("TaskParameterBaseVM: OnMeasurementControlSetMeasurementParameters => LocalScanParameter up to date");
                return;
            }

            Tracer.TraceInformation("TaskParameterBaseVM: OnMeasurementControlSetMeasurementParameters => set LocalScanParameter");
            this.OnConfigurationSaved(this, e);
            RefreshLrtb();
            RefreshResolution();
            OnPropertyChangedImagingTab();
            RefreshDistance();
            RefreshExtendedRange();
        }

        /// <summary>
        /// Notification-only helpers. They change no state and just tell the views to reread the
        /// grouped properties.
        /// </summary>
        private void RefreshLrtb()
        {
            OnPropertyChanged("FieldOfViewType");
            OnPropertyChanged("Top");
            OnPropertyChanged("Left");
            OnPropertyChanged("LockLeft");
            OnPropertyChanged("Right");
            OnPropertyChanged("LockRight");
            OnPropertyChanged("Bottom");
            OnPropertyChanged("ScanMode");
            OnPropertyChanged("EstimatedTimeScanAndOrImaging");
        }

        private void RefreshResolution()
        {
            OnPropertyChanged("MinResolutionIndex");
            OnPropertyChanged("MaxResolutionIndex");
            OnPropertyChanged("StandardSettingsTransformation");
            OnPropertyChanged("ResolutionText");
            OnPropertyChanged("EstimatedTimeScan");
        }

        private void RefreshDistance()
        {
            OnPropertyChanged("Unit");
            OnPropertyChanged("ApplyMinRange");
            OnPropertyChanged("MinRange");
            OnPropertyChanged("ApplyMaxRange");
            OnPropertyChanged("MaxRange");
        }

        private void RefreshExtendedRange()
        {
            OnPropertyChanged("OverviewRangeScanMode");
            OnPropertyChanged("MaxRangeMode");
            OnPropertyChanged("IsRangeExtensionSupported");
            OnPropertyChanged("OverviewScanRateText");
        }
        #endregion

        #region IChangeSettingsVM Members
        /// <summary>
        /// Reads the scanner's current setup. It is virtual and runs inside the base constructor.
        /// </summary>
        protected virtual void ReloadCurrentSetup()
        {
            this.CurrentSetup = this.ScanControl.GetCurrentSetup();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Overrides the base flag so the imaging estimate is always shown.
        /// </summary>
        public override bool ShowImgEstimatedTime
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Replaced by ConfigureSettingsTransformationWindows. Readers holding the old instance
        /// keep a disposed-on-pop object only until the next read.
        /// </summary>
        public ScanSettingsTransformation CustomSettingsTransformation
        {
            get
            {
                return this.customSettingsTransformation;
            }

            private set
            {
                this.customSettingsTransformation = value;
            }
        }

        public ScanSettingsTransformation StandardSettingsTransformation
        {
            get
            {
                return this.standardSettingsTransformation;
            }

            private set
            {
                this.standardSettingsTransformation = value;
            }
        }

        public ScanSettingsTransformation DetailSettingsTransformation
        {
            get
            {
                return this.detailSettingsTransformation;
            }

            protected set
            {
                this.detailSettingsTransformation = value;
            }
        }

        /// <summary>
        /// The feature table's maximum range mode as its integer value.
        /// </summary>
        public int MaxRangeMode
        {
            get
            {
                return (int)this.Environment.FeatureTable.MaxRangeMode;
            }
        }

        /// <summary>
        /// A changed mode is pushed into the standard transformation first, because an extended
        /// mode there also switches the defaults to Standard, then into the custom one. Resolution
        /// limits are renotified because the standard transformation defines them.
        /// </summary>
        public RangeScanMode OverviewRangeScanMode
        {
            get
            {
                return this.overviewRangeScanMode;
            }

            set
            {
                if (this.overviewRangeScanMode == value)
                {
                    return;
                }

                this.overviewRangeScanMode = value;

                this.SetScanSettingControlsRangeExtention(ScanSettingType.Standard, this.overviewRangeScanMode);
                this.SetScanSettingControlsRangeExtention(ScanSettingType.Custom, this.overviewRangeScanMode);
                this.OnPropertyChanged("OverviewRangeScanMode");
                this.OnPropertyChanged("OverviewScanRateText");
                this.OnPropertyChanged("RangeModeIndex");
                this.OnPropertyChanged("MaxResolutionIndex");
                this.OnPropertyChanged("MinResolutionIndex");
            }
        }

        /// <summary>
        /// The maximal sampling rate for the current mode is formatted with groups of three digits
        /// separated by spaces; for example, 2000000 gives "2 000 000". The result is inserted into
        /// the translated sentence.
        /// </summary>
        public string OverviewScanRateText
        {
            get
            {
                var x = string.Format("{0:## 000 000}", ScanParameterHelper.GetMaximalSamplingRate(this.overviewRangeScanMode));
                return string.Format(StringTable.Translate("Up to {0} points per second"), x);
            }
        }

        /// <summary>
        /// True only when the feature table allows every range mode.
        /// </summary>
        public bool IsRangeExtensionSupported
        {
            get
            {
                return this.Environment.FeatureTable.MaxRangeMode == RangeScanMode.All;
            }
        }

        /// <summary>
        /// Helper method to set the range extension measurement mode of the given ScanSetting type.
        /// It also switches the default parameters to the standard setting if an extended mode is set for it.
        /// </summary>
        /// <param name="scanSettingType">The type of the scan setting. Only Standard and Custom are supported.</param>
        /// <param name="rangeScanMode">The range extension measurement mode to set for the setting.</param>
        private void SetScanSettingControlsRangeExtention(ScanSettingType scanSettingType, RangeScanMode rangeScanMode)
        {
            this.LocalScanParameter.GetScanSetting(scanSettingType);
            // Only the Standard call with an extended mode changes the defaults. The Custom call
            // never does.
            if (scanSettingType == ScanSettingType.Standard && rangeScanMode.IsExtendedMode())
            {
                // Switch to standard setting to grant access to extended setting
                this.DefaultScanParameters.ActiveScanSetting = ScanSettingType.Standard;
            }

            ScanSettingsTransformation scanSettingTransformation;
            switch (scanSettingType)
            {
                case ScanSettingType.Standard:
                    scanSettingTransformation = this.StandardSettingsTransformation;
                    break;
                case ScanSettingType.Custom:
                    scanSettingTransformation = this.CustomSettingsTransformation;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("scanSettingType");
            }

            // Unsupported setting types have already thrown, so the transformation here is either
            // the standard or the custom one.
            scanSettingTransformation.RecalculateScanParameters(rangeScanMode);
        }

        /// <summary>
        /// The overview range-scan mode as its integer value, for index-based bindings.
        /// </summary>
        public override int RangeModeIndex
        {
            get
            {
                return (int)this.OverviewRangeScanMode;
            }
        }

        /// <summary>
        /// False while the local overview mode is All, even when the feature table offers the 0.8
        /// mm resolution.
        /// </summary>
        public bool HasResolution0mm8
        {
            get
            {
                return this.Environment.FeatureTable.HasResolution0mm8
                       && !(this.LocalScanParameter.OverviewRangeScanMode == RangeScanMode.All);
            }
        }

        /// <summary>
        /// The combined estimate is recomputed on change because the task type decides which
        /// estimates are added together.
        /// </summary>
        public TaskType ScanMode
        {
            get
            {
                return this.LocalScanParameter.TaskType;
            }

            set
            {
                if (value == this.LocalScanParameter.TaskType)
                {
                    return;
                }

                LocalScanParameter.TaskType = value;
                OnPropertyChanged("ScanMode");
                UpdateEstimatedTimeScanAndOrImaging();
            }
        }

        /// <summary>
        /// The getter and setter read and write the local parameters. Changing the view type
        /// renotifies the edit flags and all four bounds, because their getters switch between the
        /// Full and Custom sources.
        /// </summary>
        public virtual FieldOfViewType FieldOfViewType
        {
            get
            {
                return this.LocalScanParameter.FieldOfViewType;
            }

            set
            {
                if (this.LocalScanParameter.FieldOfViewType == value)
                {
                    return;
                }

                this.LocalScanParameter.FieldOfViewType = value;
                OnPropertyChanged("FieldOfViewType");
                OnPropertyChanged("AllowEditBottom");
                OnPropertyChanged("AllowEditTop");
                OnPropertyChanged("AllowEditLeft");
                OnPropertyChanged("AllowEditRight");
                OnPropertyChanged("Left");
                OnPropertyChanged("Right");
                OnPropertyChanged("Top");
                OnPropertyChanged("Bottom");
            }
        }

        /// <summary>
        /// Top and bottom are editable exactly in Custom mode. Left and right use stored flags
        /// driven by the locks.
        /// </summary>
        public bool AllowEditBottom
        {
            get
            {
                return FieldOfViewType == FieldOfViewType.Custom;
            }
        }

        public bool AllowEditTop
        {
            get
            {
                return FieldOfViewType == FieldOfViewType.Custom;
            }
        }

        /// <summary>
        /// The scale factor button is shown when environmental correction is supported.
        /// </summary>
        public bool ShowScaleFactorButton
        {
            get
            {
                return this.Environment.FeatureTable.IsEnvironmentalCorrectionSupported;
            }
        }

        public bool AllowEditLeft
        {
            get
            {
                return this.allowEditLeft;
            }

            set
            {
                if (this.allowEditLeft == value)
                {
                    return;
                }

                this.allowEditLeft = value;
                OnPropertyChanged("AllowEditLeft");
            }
        }

        public bool AllowEditRight
        {
            get
            {
                return this.allowEditRight;
            }

            set
            {
                if (this.allowEditRight == value)
                {
                    return;
                }

                this.allowEditRight = value;
                OnPropertyChanged("AllowEditRight");
            }
        }

        /// <summary>
        /// Unlocking a side in Custom mode snaps it to CurrentAz and disables its editing, while
        /// locking enables editing. For example, in Custom with LockLeft turned false, Left becomes
        /// CurrentAz and AllowEditLeft becomes false. Any non-Custom view type disables both sides.
        /// </summary>
        protected void CheckPropertyChanged(object viewModel, System.ComponentModel.PropertyChangedEventArgs property)
        {
            if (property.PropertyName.Equals("LockLeft") && FieldOfViewType == FieldOfViewType.Custom)
            {
                if (!LockLeft)
                {
                    Left = CurrentAz;
                }
                AllowEditLeft = LockLeft;
            }

            if (property.PropertyName.Equals("LockRight") && FieldOfViewType == FieldOfViewType.Custom)
            {
                if (!LockRight)
                {
                    Right = CurrentAz;
                }
                AllowEditRight = LockRight;
            }

            if (property.PropertyName.Equals("FieldOfViewType"))
            {
                var fv = FieldOfViewType;
                switch (fv)
                {
                    default:
                        AllowEditLeft = false;
                        AllowEditRight = false;
                        break;
                    case FieldOfViewType.Custom:
                        AllowEditLeft = LockLeft;
                        AllowEditRight = LockRight;
                        break;
                }
            }
        }

        /// <summary>
        /// In Full mode the getter returns CurrentAz, and view types other than Full or Custom
        /// throw NotSupportedException. Writes are ignored outside Custom mode, and the value is
        /// normalized through Angle.UnsignedCircle before being stored.
        /// </summary>
        public double Left
        {
            get
            {
                switch (FieldOfViewType)
                {
                    case FieldOfViewType.Full:
                        return CurrentAz;
                    case FieldOfViewType.Custom:
                        return this.LocalScanParameter.CustomLeft;
                    default:
                        throw new NotSupportedException();
                }
            }

            set
            {
                if (FieldOfViewType != FieldOfViewType.Custom) return;
                if (this.LocalScanParameter.CustomLeft == value)
                {
                    return;
                }

                LocalScanParameter.CustomLeft = Angle.FromRadian(value).UnsignedCircle.Radian;
                OnPropertyChanged("Left");
            }
        }

        public double Right
        {
            get
            {
                switch (FieldOfViewType)
                {
                    case FieldOfViewType.Full:
                        return CurrentAz;
                    case FieldOfViewType.Custom:
                        return LocalScanParameter.CustomRight;
                    default:
                        throw new NotSupportedException();
                }
            }

            set
            {
                if (FieldOfViewType != FieldOfViewType.Custom) return;

                if (LocalScanParameter.CustomRight == value)
                {
                    return;
                }

                LocalScanParameter.CustomRight = Angle.FromRadian(value).UnsignedCircle.Radian;
                OnPropertyChanged("Right");
            }
        }

        /// <summary>
        /// The value is clamped by FixBounds before comparing, then written to the Custom or the
        /// Full (TargetAll) field depending on the view type. Notifications are raised only after
        /// an actual write.
        /// </summary>
        public double Top
        {
            get
            {
                return GetTop(FieldOfViewType);
            }

            set
            {
                value = FixBounds(value);

                switch (FieldOfViewType)
                {
                    case FieldOfViewType.Custom:
                        if (LocalScanParameter.CustomTop == value)
                        {
                            return;
                        }

                        LocalScanParameter.CustomTop = value;
                        break;
                    case FieldOfViewType.Full:
                        if (LocalScanParameter.TargetAllTop == value)
                        {
                            return;
                        }

                        LocalScanParameter.TargetAllTop = value;
                        break;
                    default:
                        return;
                }

                OnPropertyChanged("NumEl");
                OnPropertyChanged("Top");
                OnPropertyChanged("ResolutionText");
            }
        }

        /// <summary>
        /// Reads top for a given view type without changing the current one. Unlisted types throw.
        /// </summary>
        protected double GetTop(FieldOfViewType fovT)
        {
            switch (fovT)
            {
                case FieldOfViewType.Full:
                    return LocalScanParameter.TargetAllTop;
                case FieldOfViewType.Custom:
                    return LocalScanParameter.CustomTop;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Same flow as Top: the value is clamped, written to the field for the current view type,
        /// and notified only on change.
        /// </summary>
        public double Bottom
        {
            get
            {
                return GetBottom(FieldOfViewType);
            }

            set
            {
                value = FixBounds(value);

                switch (FieldOfViewType)
                {
                    case FieldOfViewType.Custom:
                        if (LocalScanParameter.CustomBottom == value)
                        {
                            return;
                        }

                        LocalScanParameter.CustomBottom = value;
                        break;
                    case FieldOfViewType.Full:
                        if (LocalScanParameter.TargetAllBottom == value)
                        {
                            return;
                        }

                        LocalScanParameter.TargetAllBottom = value;
                        break;
                    default:
                        return;
                }

                OnPropertyChanged("NumEl");
                OnPropertyChanged("Bottom");
                OnPropertyChanged("ResolutionText");
            }
        }

        protected double GetBottom(FieldOfViewType fovT)
        {
            switch (fovT)
            {
                case FieldOfViewType.Full:
                    return LocalScanParameter.TargetAllBottom;
                case FieldOfViewType.Custom:
                    return LocalScanParameter.CustomBottom;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// True outside Custom mode. In Custom mode both locks are required; for example, only
        /// LockLeft set gives false.
        /// </summary>
        protected bool LockOk {
            get {
                return FieldOfViewType != FieldOfViewType.Custom || (LockLeft && LockRight);
            }
        }


        /// <summary>
        /// The setter only stores the value and notifies. The edit flags and the snapping to
        /// CurrentAz are handled in CheckPropertyChanged.
        /// </summary>
        public bool LockLeft
        {
            get
            {
                return this.lockLeft;
            }

            set
            {
                if (this.lockLeft == value)
                {
                    return;
                }

                this.lockLeft = value;
                OnPropertyChanged("LockLeft");
            }
        }

        public bool LockRight
        {
            get
            {
                return this.lockRight;
            }

            set
            {
                if (this.lockRight == value)
                {
                    return;
                }

                this.lockRight = value;
                OnPropertyChanged("LockRight");
            }
        }

        /// <summary>
        /// Built from the last activity, for example "2000 x 800". It is not recomputed on read, so
        /// it reflects the most recent RecalculateRangeScanActivity.
        /// </summary>
        public string ResolutionText
        { 
            get 
            {
                if (this.RangeScanActivity == null)
                {
                    return "";
                }

                return this.RangeScanActivity.NumAz + " x " + this.RangeScanActivity.NumEl;
            }
        }

        public override bool ApplyFilter
        {
            get
            {
                return this.LocalScanParameter.MinMaxFilter.ApplyRangeFilter;
            }
        }
                                  
        /// <summary>
        /// RangeFilter is replaced as a whole. The other three fields are copied in constructor
        /// order (min, max, applyMin, applyMax), and the ApplyFilter notification is raised
        /// alongside.
        /// </summary>
        public bool ApplyMinRange
        {
            get
            {
                return LocalScanParameter.MinMaxFilter.ApplyMinRange;
            }
            set
            {
                if (ApplyMinRange == value)
                {
                    return;
                }

                LocalScanParameter.MinMaxFilter = new RangeFilter(LocalScanParameter.MinMaxFilter.MinRange, LocalScanParameter.MinMaxFilter.MaxRange, value, LocalScanParameter.MinMaxFilter.ApplyMaxRange);
                OnPropertyChanged("ApplyMinRange");
                OnPropertyChanged("ApplyFilter");
            }
        }

        public bool ApplyMaxRange
        {
            get
            {
                return LocalScanParameter.MinMaxFilter.ApplyMaxRange;
            }
            set
            {
                if (ApplyMaxRange == value)
                {
                    return;
                }

                LocalScanParameter.MinMaxFilter = new RangeFilter(LocalScanParameter.MinMaxFilter.MinRange, LocalScanParameter.MinMaxFilter.MaxRange, LocalScanParameter.MinMaxFilter.ApplyMinRange, value);
                OnPropertyChanged("ApplyMaxRange");
                OnPropertyChanged("ApplyFilter");
            }
        }

        /// <summary>
        /// Only negative or unchanged values are rejected; for example, -1 is ignored and 0 is
        /// accepted.
        /// </summary>
        public double MinRange
        {
            get
            {
                return LocalScanParameter.MinMaxFilter.MinRange;
            }
            set
            {
                if (value < 0f || LocalScanParameter.MinMaxFilter.MinRange == value)
                {
                    return;
                }

                LocalScanParameter.MinMaxFilter = new RangeFilter(value, LocalScanParameter.MinMaxFilter.MaxRange, LocalScanParameter.MinMaxFilter.ApplyMinRange, LocalScanParameter.MinMaxFilter.ApplyMaxRange);
                OnPropertyChanged("MinRange");
            }
        }

        public double MaxRange
        {
            get
            {
                return LocalScanParameter.MinMaxFilter.MaxRange;
            }
            set
            {
                if (value < 0f || LocalScanParameter.MinMaxFilter.MaxRange == value)
                {
                    return;
                }

                LocalScanParameter.MinMaxFilter = new RangeFilter(LocalScanParameter.MinMaxFilter.MinRange, value, LocalScanParameter.MinMaxFilter.ApplyMinRange, LocalScanParameter.MinMaxFilter.ApplyMaxRange);
                OnPropertyChanged("MaxRange");
            }
        }

        /// <summary>
        /// Without the 0.8 mm feature the maximum is capped at 5; for example, a transformation
        /// maximum of 7 gives 5, while with the feature it stays 7. StandardSettingsTransformation
        /// must already exist.
        /// </summary>
        public int MaxResolutionIndex
        {
            get
            {
                int defaultVal = StandardSettingsTransformation.MaxResolutionIndex;
                if (!Environment.FeatureTable.HasResolution0mm8)
                {
                    return System.Math.Min(defaultVal, 5);
                }

                return defaultVal;
            }
        }

        /// <summary>
        /// Taken straight from the standard transformation.
        /// </summary>
        public int MinResolutionIndex
        {
            get
            {
                return StandardSettingsTransformation.MinResolutionIndex;
            }
        }

        /// <summary>
        /// Shown only when the feature exists and the detail mode is not an extended mode.
        /// </summary>
        public bool ShowResolutionBasisComboBox
        {
            get
            {
                return Environment.FeatureTable.HasResolutionDistanceOption && !LocalScanParameter.DetailRangeScanMode.IsExtendedMode();
            }
        }

        #endregion

        #region Helper

        /// <summary>
        /// Returns true and warns only when the current project is on non-writable external USB
        /// storage. An unknown project returns false.
        /// </summary>
        protected bool RetOnWriteProtect()
        {
            var projInfo = this.ScanStore.GetProjectInfo(this.CurrentSetup.ProjectId);
            if (projInfo != null)
            {
                var driveInfo = this.ScanStore.GetDiskInfo(projInfo.Location);
                if (projInfo.Location == StorageLocation.ExternalUsb && !driveInfo.CanWrite)
                {
                    this.MessageBoxOk(
                        "Unable to store data!",
                        "Please check the connection of the storage device and check if the write-protection is disabled!",
                        MessageBoxImage.Warning);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// All four bounds are normalized or clamped the same way as in the individual setters,
        /// then stored through a single SetCustomFieldOfView call. This bypasses the Left, Right,
        /// Top and Bottom setters and their notifications, and writes the custom bounds whatever
        /// the current view type.
        /// </summary>
        protected void ChangeLRTBwithOneEvent(double left, double right, double top, double bottom)
        {
            var leftUnsigned = Angle.FromRadian(left).UnsignedCircle.Radian;
            var rightUnsigned = Angle.FromRadian(right).UnsignedCircle.Radian;
            var topFixd = FixBounds(top);
            var bottomFixd = FixBounds(bottom);
            LocalScanParameter.SetCustomFieldOfView(leftUnsigned, rightUnsigned, topFixd, bottomFixd);
        }

        /// <summary>
        /// Clamps an elevation to the range from the fixed lower constant up to π/2. For example,
        /// 2.0 becomes about 1.5708 and 0.3 is unchanged. NaN passes through, because both
        /// comparisons are false.
        /// </summary>
        private double FixBounds(double val)
        {
            if (val < -0.9599310885968813)
            {
                val = -0.9599310885968813;
            }

            if (val > System.Math.PI / 2)
            {
                val = System.Math.PI / 2;
            }

            return val;
        }

        /// <summary>
        /// When the resolution-distance option is unavailable, the detail transformation's
        /// reference distance is forced to Infinite.
        /// </summary>
        protected void InitializeSettingsTransformation()
        {
            var ut = this.Configuration.DistanceUnit;

            this.DetailSettingsTransformation = ScanSettingsTransformationFactory.Create(this.LocalScanParameter, ScanSettingType.DetailScanSetting, this.qualityCalc, ut);
            if (!this.Environment.FeatureTable.HasResolutionDistanceOption)
            {
                this.DetailSettingsTransformation.ReferenceDistanceOption = ResolutionReferenceDistance.Infinite;
            }
        }

        /// <summary>
        /// A null laser direction yields 0.0, which is then applied as the azimuth. Otherwise the
        /// direction is transformed by the current setup, turned by π when either the current face
        /// or the default internal camera face is Face2, and transformed again by a setup holding
        /// only the station point and orientation.
        /// </summary>
        private double RecalcAzimuthDirectionFromDevice()
        {
            var currentLaserDirection = this.ScanControl.GetCurrentLaserDirection();
            if (currentLaserDirection == null)
            {
                return 0.0;
            }

            // transformed to sensorhaus coordinates
            var dir = currentLaserDirection.Item1;
            var currentFace = currentLaserDirection.Item2;
            var sensorDirection = this.CurrentSetup.Transform(dir);

            // invert face if needed:
            if (currentFace == Face.Face2 || this.DefaultScanParameters.CameraSettingInternal.Face == Face.Face2)
            {
                var az = Angle.FromRadian(sensorDirection.Az) + Angle.Pi;
                sensorDirection = new SensorDirection(az.SignedCircle.Radian, sensorDirection.El);
            }

            // regular direction from setup:
            var regularSetup = new Setup(null, SetupMethod.Standard,CurrentSetup.StationPoint, null, null, null, 0, CurrentSetup.Orientation, 0, 0, null);
            var transformedSensorDir = regularSetup.Transform(sensorDirection);

            return transformedSensorDir.Az;
        }

        /// <summary>
        /// The timer state argument is not used. Each tick just requests a new azimuth computation.
        /// </summary>
        private void OnCalcOrientationAzValueResult(object result)
        {
            this.calcOrientationAz.Call();
        }

        /// <summary>
        /// A null estimate is logged and still assigned, so it clears the previous scan estimate.
        /// </summary>
        private void OnCalculatedEstimatedTimeForScanActivityResult(TimeSpan? value)
        {
            if (value == null)
            {
                Tracer.TraceEvent(TraceEventType.Information, 0, "ScanControl.GetEstimatedTime for RangeScan returned null");
            }

            this.EstimatedTimeScan = value;
        }

        /// <summary>
        /// A null estimate is logged and still assigned, so it clears the previous imaging
        /// estimate.
        /// </summary>
        private void OnCalculatedEstimatedTimeForImagingActivityResult(TimeSpan? value)
        {
            if (value == null)
            {
                Tracer.TraceEvent(TraceEventType.Information, 0, "ScanControl.GetEstimatedTime for Imaging returned null");
            }

            this.EstimatedTimeImaging = value;
        }
        #endregion
    }
}
