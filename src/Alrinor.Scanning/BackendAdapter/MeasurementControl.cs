/*
 * Adapts a scan-control driver and a scan store into a measurement API. The Start overloads check
 * the requested options and convert them into range-scan and camera settings.
 * SetMeasurementParameters pushes those settings to the driver only when they differ from the
 * current ones, and then the base StartMeasurement runs from the current azimuth. The
 * GetEstimatedTime overloads follow the same conversion path but ask the driver for durations
 * instead of starting. Driver progress and notification events are forwarded to subscribers, while
 * state changes come from a background task that polls once a second, starts with the first state
 * subscriber and stops when Dispose cancels the shared token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.ScannerAPI.Converters;
using Alrinor.Scanning.ScannerAPI.Control;
using Alrinor.Scanning.ScannerAPI.Data;
using ScanMode = Alrinor.Scanning.ScannerAPI.Data.ScanMode;

namespace Alrinor.Scanning.BackendAdapter
{
    // ReSharper disable once InheritdocConsiderUsage

    /// <summary>
    /// Measurement interface class for scanner + achromatic camera. Wraps functionality with an easy to use interface.
    /// Where useful uses an asynchronous programming model for long running calculations.
    /// </summary>
    // ReSharper disable once ClassWithVirtualMembersNeverInherited.Global
    public class MeasurementControl : ScannerControl, IMeasurementControl, IMeasurementControlEvents, IDisposable
    {
        /// <summary>
        /// Shared by Dispose and the state-polling task: cancelling it ends the polling loop at its
        /// next check and keeps a not-yet-started poller task from running.
        /// </summary>
        private readonly CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Read once in the constructor; its serial number, instrument type and firmware number are
        /// copied into every setup that InitMeasurement creates.
        /// </summary>
        private SystemInfo systemInfo;
        /// <summary>
        /// Holds the azimuth angle read at Start, not a duration; the notification handler uses it
        /// once on AcquisitionComplete and then clears it, so a null value means no return move is
        /// pending.
        /// </summary>
        private double? estimatedTime;
        /// <summary>
        /// Re-emits driver progress events to subscribers registered through OnProgressChanged.
        /// </summary>
        private readonly PxxEvent<ProgressEventArgs> progressEvent = new PxxEvent<ProgressEventArgs>();
        /// <summary>
        /// Fed only by the WaitForStateChanged poller, and its subscription count decides whether
        /// the poller starts and how long it keeps running.
        /// </summary>
        private readonly PxxEvent<StateChangedEventArgs> stateChangedEvent = new PxxEvent<StateChangedEventArgs>();
        /// <summary>
        /// Backing delegate for InitMeasurementEvent; the custom add/remove accessors below update
        /// it with a compare-exchange loop instead of a lock.
        /// </summary>
        private EventHandler<InitMeasurementEventArgs> initMeasurementEvent;
        private EventHandler<SetMeasurementParametersEventArgs> setMeasurementParametersEvent;
        /// <summary>
        /// Every parameter change made in SetMeasurementParameters is traced through this shared,
        /// static "BackendAdapter" source.
        /// </summary>
        private static readonly System.Diagnostics.TraceSource trace = new System.Diagnostics.TraceSource("BackendAdapter");

        /// <summary>
        /// Constructs a measurement control and connects it to the Scanner driver
        /// </summary>
        public MeasurementControl(IScanControl scanControl, IScanStore scanStore)
        {
            // ScanControl is assigned first because the event hookups and the GetSystemInfo call
            // below go through it.
            ScanControl = scanControl;
            ScannerFeatures = new ScannerFeatures(this.GetScannerInfo());
            ScanStore = scanStore;

            // HORUS support cubemap
            CubeMap = true;

            // Created before the handlers are attached, so Dispose always has a token to cancel
            // once construction has got this far.
            cancellationTokenSource = new CancellationTokenSource();
            // From here on the driver holds references to this instance's handlers until Dispose
            // detaches them.
            ScanControl.ProgressChangedEvent += OnProgressChangedEvent;
            ScanControl.NotificationEvent += OnNotificationEvent;
            // The instrument type string in this result picks the validator's scanner type, and
            // the whole object is kept for InitMeasurement.
            systemInfo = ScanControl.GetSystemInfo();

            // Parsing ignores case, so an instrument type string that differs from an enum name
            // only in letter case still matches.
            if (
                !Enum.TryParse(systemInfo.InstrumentType, ignoreCase: true,
                    out ScannerType scannerType))
            {
                // An unrecognised or empty instrument type falls back to the enum's default value
                // instead of failing construction.
                scannerType = default(ScannerType);
            }

            // The validator is built from the parsed scanner type, so the fallback above decides
            // which rules apply to an unknown instrument.
            _scanParameterValidator = new ScanParameterValidator(scannerType);
        }

        /// <summary>
        /// Detaches the event handlers
        /// </summary>
        ~MeasurementControl()
        {
            // The finalizer reuses Dispose, so the driver handlers are detached and the token
            // cancelled even if Dispose was never called.
            Dispose();
        }

        /// <summary>
        /// Detaches the event handlers and ends the state change polling
        /// </summary>
        public void Dispose()
        {
            // Detaching the handlers stops the driver from calling into this instance; progress
            // and notifications are no longer forwarded after this.
            ScanControl.ProgressChangedEvent -= OnProgressChangedEvent;
            ScanControl.NotificationEvent -= OnNotificationEvent;
            // The polling loop checks this flag after each one-second sleep, so it can run up to
            // about one more cycle before it exits.
            cancellationTokenSource.Cancel();
        }

        private void OnProgressChangedEvent(object sender, ProgressEventArgs e)
        {
            // Forwards the driver's arguments unchanged; the original sender is dropped.
            progressEvent.Emit(e);
        }

        private void OnNotificationEvent(object sender, Notification e)
        {
            // The saved azimuth is used only for an acquisition-complete notification that follows
            // a Start; other codes, or a second completion, skip the move.
            if (estimatedTime.HasValue && e.Code == NotificationCode.AcquisitionComplete)
            {
                MoveToAzimuthPosition(estimatedTime.Value);
                // Clearing after the move makes the return happen once per Start.
                estimatedTime = null;
            }
            // Every notification is forwarded, including the acquisition-complete one, and the
            // forwarding happens after the move call returns.
            NotificationEvent.Emit(e);
        }

        /// <summary>
        /// Connects to the scanner identified by the given serialNumber and detects the instrument type.
        /// If the scanner is currently in use, then take over scanner access and prepare the connection for GUI interaction.
        /// </summary>
        /// <param name="serialNumber">Serial number of the scanner</param>
        /// <exception cref="Exception">Base class for the exceptions which might be occur. <see cref="ScannerException"/></exception>
        /// <returns><c>True</c> Connection to the scanner is succesfully established</returns>
        public override bool Connect(string serialNumber)
        {
            // Connecting by serial number is not offered here; the driver connection is the one
            // passed to the constructor.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Checks for  the given project with the given id if it exists and creates a new setup.
        /// Sets the new setup as current setup.
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="setupName"></param>
        /// <exception cref="Exception">Base class for the exceptions which are thrown from measurement control functions <see cref="ScannerException"/></exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when projectId doesn't match any know project</exception>
        public void InitMeasurement(Guid projectId, string setupName = "")
        {
            // A missing project gives null here, which is turned into the exception below before
            // any setup is created.
            var project = ScanStore.GetProject(projectId);
            if (project == null)
            {
                // The exception carries the Project type and the unknown id.
                throw new InvalidGuidException(typeof(Project), projectId);
            }

            // The last GPS position known to the driver is stored with the new setup.
            var gpsPosition = ScanControl.GetLastGpsPositionEx();
            var setup = project.AddNamedStdSetup(setupName, systemInfo.SerialNr, systemInfo.InstrumentType,
                systemInfo.FirmwareNr, gpsPosition, 0, 0, 0, 0);
            // The new setup becomes the driver's current setup, which GetActiveProject and
            // GetActiveSetup then read back.
            ScanControl.SetCurrentSetup(setup);
            // Subscribers receive both the project id and the id of the newly created setup.
            OnInitMeasurementEvent(this, new InitMeasurementEventArgs(projectId, setup.Id));
        }

        /// <summary>
        /// Start a measurement based on the given parameter.
        /// </summary>
        /// <exception cref="NotSupportedException">Supplied values of the parameters are not supported by the scanner.</exception>
        /// <param name="taskType"><see cref="TaskType"/></param>
        /// <param name="scanMode"><see cref="ScanMode"/></param>
        /// <param name="scanResolution"><see cref="ScanResolution"/></param>
        /// <param name="scanSensitivity"><see cref="ScanSensitivity"/></param>
        /// <param name="doubleScan">Flag fo enable/disable <see cref="TaskType.DoubleRangeScan"/> <see cref="TaskType.DoubleRangeScanAndAcquireImages"/></param>
        /// <param name="picResolution">Resolution of the images which are captured during scanning.</param>
        /// <param name="autoExposure">Flag for enabling/disabling  auto exposure during acquiring images.</param>
        /// <param name="integrationTime">Value for integration time for acquiring images. Ignored if manual exposure control is not enabled and <see cref="ScannerFeatures.ScannerFeatures.ManualExpsoreControlAvailable"/> is <c>False</c>.</param>
        /// <param name="whiteBalance">Whitebalance used for acquiring images.</param>
        /// <param name="useHdr">Enables/disables HDR during image acquisition.</param>
        public void Start(TaskType taskType, ScanMode scanMode, ScanResolution scanResolution,
            ScanSensitivity scanSensitivity, bool doubleScan, PictureResolution picResolution, bool autoExposure,
            TimeSpan integrationTime, WhiteBalance whiteBalance, bool useHdr)
        {
            // The three checks run before any conversion or driver call, so an unsupported option
            // fails without changing scanner parameters.
            ScanModeFeatureCheck(scanMode);
            ScanResolutionFeatureCheck(scanResolution);
            SensitivityFeatureCheck(scanSensitivity);

            // The point spacing comes from the BLK360 quality calculations regardless of the
            // detected scanner type, and the same value is used for both horizontal and vertical
            // resolution.
            var resolutionType = scanResolution.ConvertToResolutionType();
            var visibility = 10f;
            var res = QualityCalulationsFactory.Create(ScannerType.BLK360).GetResolution(resolutionType);
            var scanRangeScanMode = EnumConverter.ConvertToRangeScanMode(scanMode);
            var quality = scanSensitivity.ConvertToQualityProfile();
            var scanQuality =
                QualityCalulationsFactory.Create(ScannerType.BLK360)
                    .GetQualityType(quality, resolutionType, scanRangeScanMode);
            // convert parameters to internal state representation
            var imageWhiteBalance = EnumConverter.ConvertToImageWhiteBalance(whiteBalance);
            // The bool flags are mapped to enums here, because SetMeasurementParameters compares
            // these enum values with the scanner's current settings.
            var imagingMode = useHdr ? ImagingMode.HDR : ImagingMode.Standard;
            var imageExposure = autoExposure ? ImageExposureType.Automatic : ImageExposureType.Manual;
            var imageResolution = EnumConverter.ConvertToImageResolution(picResolution);

            // The parameters are applied before the azimuth is read and before the measurement
            // starts, so the scan runs with these settings.
            SetMeasurementParameters(taskType, scanRangeScanMode, visibility, res, scanQuality, doubleScan,
                imageResolution, imageExposure, integrationTime, imageWhiteBalance, imagingMode);

            // The azimuth read here is saved so that OnNotificationEvent can move back to it when
            // acquisition completes.
            estimatedTime = GetCurrentAzimuthAngle();
            // The start angle is the saved azimuth minus π; for example, an azimuth of 1.0 gives
            // about -2.14.
            var heightAngle = estimatedTime.Value - Math.PI;

            // Passes the same resolution twice, once per axis, and the same fixed angle values
            // used in the other Start overload; the public option values are passed again in their
            // original enum form.
            base.StartMeasurement(heightAngle, 0.30543261909900765, 6.283185307179586, 2.5307274153917776, taskType,
                scanRangeScanMode, visibility, res, res, scanQuality, doubleScan, false, 0, 1200, "local",
                picResolution, autoExposure, integrationTime, whiteBalance, useHdr);
        }
        /// <summary>
        /// Start a measurement based on the given parameter.
        /// </summary>
        /// <exception cref="NotSupportedException">Supplied values of the parameters are not supported by the scanner.</exception>
        /// <param name="taskType"><see cref="TaskType"/></param>
        /// <param name="scanResolution"><see cref="ScanResolution"/></param>
        /// <param name="scanQuality"></param>
        /// <param name="doubleScan">Flag fo enable/disable <see cref="TaskType.DoubleRangeScan"/> <see cref="TaskType.DoubleRangeScanAndAcquireImages"/></param>
        /// <param name="picResolution">Resolution of the images which are captured during scanning.</param>
        /// <param name="autoExposure">Flag for enabling/disabling  auto exposure during acquiring images.</param>
        /// <param name="integrationTime">Value for integration time for acquiring images. Ignored if manual exposure control is not enabled and <see cref="ScannerFeatures.ScannerFeatures.ManualExpsoreControlAvailable"/> is <c>False</c>.</param>
        /// <param name="whiteBalance">Whitebalance used for acquiring images.</param>
        /// <param name="useHdr">Enables/disables HDR during image acquisition.</param>
        public void Start(TaskType taskType, ScanResolution scanResolution,
            ScanQuality scanQuality, bool doubleScan, PictureResolution picResolution, bool autoExposure,
            TimeSpan integrationTime, WhiteBalance whiteBalance, bool useHdr)
        {
            // scanMode <=> scanQuality Fix range always on B-Series
            var scanMode = ScanMode.FixRange; 
            // This overload checks only quality support; the scan mode is always FixRange, so no
            // scan-mode check is needed.
            QualityFeatureCheck();

            var resolutionType = scanResolution.ConvertToResolutionType();
            var visibility = 10f;
            // Resolution comes from BLK360 calculations, while the quality type below comes from
            // BLK360_RGB ones.
            var res = QualityCalulationsFactory.Create(ScannerType.BLK360).GetResolution(resolutionType);
            var scanRangeScanMode = EnumConverter.ConvertToRangeScanMode(scanMode);
            var quality = scanQuality.ConvertToQualityProfile();
            // The quality type is looked up for the fixed FixRange mode together with the
            // requested quality and resolution.
            var scanQualityType =
                QualityCalulationsFactory.Create(ScannerType.BLK360_RGB)
                    .GetQualityType(quality, resolutionType, scanRangeScanMode);
            // convert parameters to internal state representation
            var imageWhiteBalance = EnumConverter.ConvertToImageWhiteBalance(whiteBalance);
            var imagingMode = useHdr ? ImagingMode.HDR : ImagingMode.Standard;
            var imageExposure = autoExposure ? ImageExposureType.Automatic : ImageExposureType.Manual;
            var imageResolution = EnumConverter.ConvertToImageResolution(picResolution);

            // The call order is the same as in the other overload: apply the parameters, save the
            // azimuth, then start.
            SetMeasurementParameters(taskType, scanRangeScanMode, visibility, res, scanQualityType, doubleScan,
                imageResolution, imageExposure, integrationTime, imageWhiteBalance, imagingMode);

            // Sets the pending return move that OnNotificationEvent uses on AcquisitionComplete.
            estimatedTime = GetCurrentAzimuthAngle();
            var heightAngle = estimatedTime.Value - Math.PI;

            // Identical to the other overload's start call, except that the scan mode is always
            // FixRange and the quality type comes from BLK360_RGB.
            base.StartMeasurement(heightAngle, 0.30543261909900765, 6.283185307179586, 2.5307274153917776, taskType,
                scanRangeScanMode, visibility, res, res, scanQualityType, doubleScan, false, 0, 1200, "local",
                picResolution, autoExposure, integrationTime, whiteBalance, useHdr);
        }

        /// <summary>
        /// Sets scan and capture parameters as specified. No measurement is performed.
        /// Usually not needed as <see cref="Start"/> will set the necessary parameters too.
        /// </summary>
        public void SetMeasurementParameters(TaskType taskType, RangeScanMode rangeScanMode, double distance,
            double resolution, QualityType qualityType, bool doubleScan, ImageResolution imageResolution,
            ImageExposureType imageExposureType, TimeSpan integrationTime, ImageWhiteBalance whiteBalance,
            ImagingMode imagingMode)
        {
            //Configure scan parameters (Applications, Image resolution, Scan speed)
            var measurementParameterOld = ScanControl.GetScanParameters();
            // The edits below go to this result of CloneT, while measurementParameterOld stays as
            // the baseline for the final comparison.
            var measurementParameter = measurementParameterOld.CloneT();

            // Used only in the trace message; whether the parameters are sent is decided by the
            // comparison at the end.
            var newParamCount = 0;

            // The field of view is forced to All; this change does not increase newParamCount.
            if (measurementParameter.FieldOfViewType != FieldOfViewType.All)
            {
                trace.TraceInformation("SetMeasurementParameters: update target all");
                measurementParameter.FieldOfViewType = FieldOfViewType.All;
            }

            // doubleScan only upgrades the two range-scan task types. For example, RangeScan
            // becomes DoubleRangeScan, while AcquireImages stays unchanged.
            if (doubleScan)
            {
                if (taskType == TaskType.RangeScan)
                {
                    taskType = TaskType.DoubleRangeScan;
                }
                else if (taskType == TaskType.RangeScanAndAcquireImages)
                {
                    taskType = TaskType.DoubleRangeScanAndAcquireImages;
                }
            }

            // Each block below writes a value only when it differs, so that every change is traced
            // and counted.
            if (measurementParameter.TaskType != taskType)
            {
                trace.TraceInformation(
                    $"SetMeasurementParameters: update task type to {taskType}");
                measurementParameter.TaskType = taskType;
                newParamCount++;
            }

            // RangeScanMode lives inside StandardScanSetting, together with the resolution,
            // distance and quality fields set below.
            if (measurementParameter.StandardScanSetting.RangeScanMode != rangeScanMode)
            {
                trace.TraceInformation(
                    $"SetMeasurementParameters: update range scan mode to {rangeScanMode}");
                measurementParameter.StandardScanSetting.RangeScanMode = rangeScanMode;
                newParamCount++;
            }

            // A change is seen if the type is not UserDefined, if either resolution differs by
            // 1e-8 or more, or if the distance differs at all (double.Epsilon is the smallest
            // positive double). For example, 0.005 against 0.005000000005 counts as unchanged.
            if (measurementParameter.StandardScanSetting.ResolutionType !=
                ResolutionType.UserDefined ||
                Math.Abs(measurementParameter.StandardScanSetting.HorizontalResolution - resolution) >=
                1e-08
                || Math.Abs(measurementParameter.StandardScanSetting.VerticalResolution - resolution) >=
                1e-08
                ||
                Math.Abs(measurementParameter.StandardScanSetting.Distance - distance) >= double.Epsilon)
            {
                // With a resolution of 0.005 and a distance of 10 this traces "5.0mm@10m".
                trace.TraceInformation(
                    $"SetMeasurementParameters: scan resolution changed to {resolution * 1000.0:F1}mm@{distance:F0}m");
                // horizontal and vertical resolution are the same
                measurementParameter.StandardScanSetting.ResolutionType = ResolutionType.UserDefined;
                // All four fields are rewritten together, even when only one of them differed.
                measurementParameter.StandardScanSetting.HorizontalResolution = resolution;
                measurementParameter.StandardScanSetting.VerticalResolution = resolution;
                measurementParameter.StandardScanSetting.Distance = distance;
                newParamCount++;
            }

            // The quality type comes from the Start or GetEstimatedTime lookup and is compared as
            // a whole value.
            if (measurementParameter.StandardScanSetting.QualityType != qualityType)
            {
                trace.TraceInformation(
                    $"SetMeasurementParameters: quality type changed to {qualityType}");
                measurementParameter.StandardScanSetting.QualityType = qualityType;
                newParamCount++;
            }

            // The camera setting is always built for Face1, and the whole setting is compared with
            // Equals instead of field by field.
            var imageSetting = new CameraSetting(integrationTime, imageExposureType, imagingMode, Face.Face1);
            // Any difference replaces the whole internal camera setting, including the integration
            // time, even when manual exposure is not selected.
            if (!measurementParameter.CameraSettingInternal.Equals(imageSetting))
            {
                trace.TraceInformation(
                    $"SetMeasurementParameters: camera settings internal changed to {imageSetting.ExposureType}");
                measurementParameter.CameraSettingInternal = imageSetting;
                newParamCount++;
            }

            // Image resolution and white balance are separate top-level fields, each compared and
            // replaced on its own.
            if (measurementParameter.ImageResolution != imageResolution)
            {
                trace.TraceInformation(
                    $"SetMeasurementParameters: image resolution changed to {imageResolution}");
                measurementParameter.ImageResolution = imageResolution;
                newParamCount++;
            }

            // White balance has already been converted by the caller from the public WhiteBalance
            // enum into ImageWhiteBalance.
            if (measurementParameter.ImageWhiteBalance != whiteBalance)
            {
                trace.TraceInformation(
                    $"SetMeasurementParameters: white balance changed to {whiteBalance}");
                measurementParameter.ImageWhiteBalance = whiteBalance;
                newParamCount++;
            }

            // The driver is called only when this comparison finds the edited parameters different
            // from the ones read at the start.
            var scanPararmetersChanged = !ScanParameterExtension.EqualsRegardingField360(measurementParameter, measurementParameterOld);
            if (scanPararmetersChanged)
            {
                trace.TraceInformation($"SetMeasurementParameters: update {newParamCount} scan parameters...");
                // The edited clone is sent in a single call, so all the changes reach the driver
                // together.
                ScanControl.SetScanParameters(measurementParameter);
            }
                // The event is raised even when nothing was sent; its argument tells subscribers
                // whether the parameters were changed.
                OnSetMeasurementParametersEvent(this, new SetMeasurementParametersEventArgs(scanPararmetersChanged));
        }

        /// <summary>
        /// Gets the progress of the measurement.
        /// </summary>
        /// <returns></returns>
        public Progress Progress()
        {
            // The raw progress value is wrapped together with a maximum of 100.
            var progressValue = GetProgress();
            var progress = new Progress(progressValue, 100);
            return progress;
        }

        /// <summary>
        /// Gets the current state of the scanner.
        /// </summary>
        public ScannerState State()
        {
            // The same GetScannerState call is used by the polling loop, so this gives the same
            // value the poller would see at that moment.
            return GetScannerState();
        }

        public IScannerFeatures GetScannerFeatures()
        {
            // Built once in the constructor from the scanner info, so the same instance is
            // returned on each call.
            return ScannerFeatures;
        }

        public void OnNotification(ref Subscription<Notification> subscription,
            EventHandler<Notification> callback)
        {
            // The subscription is passed by ref so that Connect can fill in the handle the caller
            // later uses to disconnect.
            NotificationEvent.Connect(ref subscription, callback);
        }

        public void OnProgressChanged(ref Subscription<ProgressEventArgs> subscription,
            EventHandler<ProgressEventArgs> callback)
        {
            // Subscribers receive every driver progress event after Connect returns; earlier ones
            // are not replayed.
            progressEvent.Connect(ref subscription, callback);
        }

        public void OnStateChanged(ref Subscription<StateChangedEventArgs> subscription,
            EventHandler<StateChangedEventArgs> callback)
        {
            // start a long running task to dispatch state change events
            var isFirstSubscription = !stateChangedEvent.IsSubscribed();
            // The first-subscription check is made before connecting, so only the subscriber that
            // finds the event empty starts a poller.
            stateChangedEvent.Connect(ref subscription, callback);
            if (isFirstSubscription)
            {
                // LongRunning asks the scheduler for a dedicated thread, which suits a loop that
                // sleeps most of the time; passing the token means an already-cancelled instance
                // never starts the task.
                var task = new Task(WaitForStateChanged, cancellationTokenSource.Token, TaskCreationOptions.LongRunning);
                task.Start();
            }
        }

        /// <summary>
        /// Gets the Id of the current project
        /// </summary>
        /// <returns></returns>
        public Guid GetActiveProject()
        {
            // Reads from the driver's current setup, which InitMeasurement sets.
            var currentSetup = ScanControl.GetCurrentSetup();
            return currentSetup.ProjectId;
        }

        /// <summary>
        /// Gets the Id of the current setup
        /// </summary>
        /// <returns></returns>
        public Guid GetActiveSetup()
        {
            // Same source as GetActiveProject, but returns the setup's own id.
            var currentSetup = ScanControl.GetCurrentSetup();
            return currentSetup.Id;
        }


        /// <summary>
        /// Calculates duration based on the entered parameters.
        /// </summary>
        /// <returns>Duration for the measurement</returns>
        public TimeSpan? GetEstimatedTime(TaskType taskType, ScanResolution scanResolution,
            ScanQuality scanQuality, bool doubleScan, PictureResolution picResolution, bool autoExposure,
            TimeSpan integrationTime, WhiteBalance whiteBalance, bool useHdr)
        {
            // Mirrors the FixRange Start overload's checks and lookups, but nothing is sent to the
            // scanner.
            QualityFeatureCheck();

            var resolutionType = scanResolution.ConvertToResolutionType();
            var visibility = 10f;
            var res = QualityCalulationsFactory.Create(ScannerType.BLK360).GetResolution(resolutionType);
            // The range mode is FixRange here as well, matching the Start overload that takes a
            // ScanQuality.
            var scanRangeScanMode = EnumConverter.ConvertToRangeScanMode(ScanMode.FixRange);
            var quality = scanQuality.ConvertToQualityProfile();
            var scanQualityType =
                QualityCalulationsFactory.Create(ScannerType.BLK360_RGB)
                    .GetQualityType(quality, resolutionType, scanRangeScanMode);

            // The estimate's window starts at the current azimuth, so calling this at a different
            // heading builds a different window.
            var azimuthAngle = GetCurrentAzimuthAngle();

            // The window is 360 degrees wide and 145 degrees high, both converted to radians by
            // multiplying by π/180.
            var direction = new Direction(azimuthAngle, 0.30543261909900765);
            var window = new HxWindow(direction, 360 * (Math.PI / 180.0), 145.0 * (Math.PI / 180.0));
            // Building the activities and choosing the per-task-type estimate is left to the
            // private overload.
            return GetEstimatedTime(taskType, doubleScan, picResolution, autoExposure, integrationTime, whiteBalance,
                useHdr, scanRangeScanMode, visibility, res, scanQualityType, window);
        }

        /// <summary>
        /// Calculates duration(s) based on the entered parameters.
        /// </summary>
        /// <returns>Duration for the measurement</returns>
        public TimeSpan? GetEstimatedTime(TaskType taskType, ScanMode scanMode, ScanResolution scanResolution,
            ScanSensitivity scanSensitivity, bool doubleScan, PictureResolution picResolution, bool autoExposure,
            TimeSpan integrationTime, WhiteBalance whiteBalance, bool useHdr)
        {
            // Uses the same validation as the Start overload that takes a scan mode, so
            // unsupported values throw before the estimate is computed.
            ScanModeFeatureCheck(scanMode);
            ScanResolutionFeatureCheck(scanResolution);
            SensitivityFeatureCheck(scanSensitivity);

            var resolutionType = scanResolution.ConvertToResolutionType();
            var visibility = 10f;
            // Here both the resolution and the quality lookups use BLK360 calculations.
            var res = QualityCalulationsFactory.Create(ScannerType.BLK360).GetResolution(resolutionType);
            var scanRangeScanMode = EnumConverter.ConvertToRangeScanMode(scanMode);
            var quality = scanSensitivity.ConvertToQualityProfile();
            var scanQuality =
                QualityCalulationsFactory.Create(ScannerType.BLK360).GetQualityType(quality, resolutionType,
                    scanRangeScanMode);

            var azimuthAngle = GetCurrentAzimuthAngle();

            // The window is built the same way as in the other public overload.
            var direction = new Direction(azimuthAngle, 0.30543261909900765);
            var window = new HxWindow(direction, 360 * (Math.PI / 180.0), 145.0 * (Math.PI / 180.0));
            return GetEstimatedTime(taskType, doubleScan, picResolution, autoExposure, integrationTime, whiteBalance,
                useHdr, scanRangeScanMode, visibility, res, scanQuality, window);
        }

        /// <summary>
        /// The estimate depends on the task type: range scan, images, or both added together. Any
        /// other type, including the Double variants, throws.
        /// </summary>
        private TimeSpan? GetEstimatedTime(TaskType taskType, bool doubleScan, PictureResolution picResolution,
            bool autoExposure, TimeSpan integrationTime, WhiteBalance whiteBalance, bool useHdr,
            RangeScanMode scanRangeScanMode, double visibility, double res, QualityType scanQuality, HxWindow window)
        {
            // doubleScan is not used to change the task type here; it is passed to the range-scan
            // activity instead.
            switch (taskType)
            {
                case TaskType.RangeScan:
                    {
                        // The same resolution is passed for both axes, as in
                        // SetMeasurementParameters.
                        var rangeScanSetting = CreateRangeScanActivity(scanRangeScanMode, visibility, res, res, scanQuality,
                            doubleScan, window);
                        return ScanControl.GetEstimatedTime(rangeScanSetting);
                    }

                // Image estimates use the public picture and exposure values directly, without the
                // enum conversions Start performs.
                case TaskType.AcquireImages:
                    {
                        var imageSetting = ScannerControl.CreateImageScanActivity(
                            picResolution, autoExposure, integrationTime, whiteBalance, useHdr, window);
                        return ScanControl.GetEstimatedTime(imageSetting);
                    }

                // The two activities are estimated separately with the same window and then added.
                case TaskType.RangeScanAndAcquireImages:
                    {
                        var rangeScanSettingDblScan = CreateRangeScanActivity(scanRangeScanMode, visibility, res, res, scanQuality,
                            doubleScan, window);
                        var imageSettingDblScan = ScannerControl.CreateImageScanActivity(picResolution, autoExposure,
                            integrationTime, whiteBalance, useHdr, window);
                        // Either estimate may be null.
                        var scan = ScanControl.GetEstimatedTime(rangeScanSettingDblScan);
                        var image = ScanControl.GetEstimatedTime(imageSettingDblScan);

                        // A sum is returned only when both parts are known. For example, 90 s plus
                        // 30 s gives 120 s.
                        if (scan.HasValue && image.HasValue)
                        {
                            return scan + image;
                        }

                        // If either part is unknown, the combined estimate is null.
                        return null;
                    }

                // AcquireImages is handled above, but DoubleRangeScan and
                // DoubleRangeScanAndAcquireImages reach this case and throw.
                default:
                    throw new ArgumentOutOfRangeException(nameof(taskType), taskType,
                        $"TaskType {taskType} not supported. ");
            }
        }

        private void WaitForStateChanged()
        {
            // The first state is read and emitted straight away, so a new subscriber does not wait
            // for the first poll.
            var scannerState = GetScannerState();
            // emit current state at startup. So InitSequence can start.
            stateChangedEvent.Emit(new StateChangedEventArgs(scannerState));
            // The loop ends when every subscriber has left or when Dispose has cancelled the
            // token; both conditions are checked only between sleeps.
            while (stateChangedEvent.IsSubscribed() && cancellationTokenSource.IsCancellationRequested == false)
            {
                // With a one-second poll, a state that changes and changes back within the
                // interval can be missed.
                Thread.Sleep(1000);
                var newScannerState = GetScannerState();
                // Only changed states are emitted; repeated equal readings stay silent.
                if (!newScannerState.Equals(scannerState))
                {
                    Console.WriteLine($"scannerState = {scannerState} => newScannerState = {newScannerState} ");
                    scannerState = newScannerState;
                    stateChangedEvent.Emit(new StateChangedEventArgs(scannerState));
                }
            }
        }
        /// <summary>
        /// The add accessor is a lock-free update: it combines the handler into the current
        /// delegate and retries if another thread changed the field in the meantime.
        /// </summary>
        public event EventHandler<InitMeasurementEventArgs> InitMeasurementEvent {
            add {
             // The snapshot is taken once; after a failed exchange the loop continues with the
             // value CompareExchange returned.
             EventHandler<InitMeasurementEventArgs> eventHandler = initMeasurementEvent;
            EventHandler<InitMeasurementEventArgs> eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler<InitMeasurementEventArgs> newEventHandler = (EventHandler<InitMeasurementEventArgs>)System.Delegate.Combine(eventHandler2, value);
                // CompareExchange stores the new delegate only if the field still holds the
                // snapshot, and it returns the value it found, which the loop condition compares
                // with the snapshot.
                eventHandler = System.Threading.Interlocked.CompareExchange(ref initMeasurementEvent, newEventHandler, eventHandler2);
            }
            while ((object)eventHandler != eventHandler2);
            }
            // Removal uses the same retry loop with Delegate.Remove; removing a handler that was
            // never added leaves the delegate unchanged.
            remove {
                EventHandler<InitMeasurementEventArgs> eventHandler = initMeasurementEvent;
                EventHandler<InitMeasurementEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<InitMeasurementEventArgs> newEventHandler = (EventHandler<InitMeasurementEventArgs>)System.Delegate.Remove(eventHandler2, value);
                    // A concurrent add or remove makes the exchange fail, and the loop then
                    // repeats on the newer delegate.
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref initMeasurementEvent, newEventHandler, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }}
        /// <summary>
        /// Same compare-exchange pattern as InitMeasurementEvent, over the
        /// setMeasurementParametersEvent field.
        /// </summary>
        public event EventHandler<SetMeasurementParametersEventArgs> SetMeasurementParametersEvent {
            add {
                EventHandler<SetMeasurementParametersEventArgs> eventHandler = setMeasurementParametersEvent;
                EventHandler<SetMeasurementParametersEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<SetMeasurementParametersEventArgs> newEventHandler = (EventHandler<SetMeasurementParametersEventArgs>)System.Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref setMeasurementParametersEvent, newEventHandler, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
                }
                // The remove accessor repeats the retry loop, using Delegate.Remove.
                remove {
                    EventHandler<SetMeasurementParametersEventArgs> eventHandler = setMeasurementParametersEvent;
                    EventHandler<SetMeasurementParametersEventArgs> eventHandler2;
                    do
                    {
                        eventHandler2 = eventHandler;
                        EventHandler<SetMeasurementParametersEventArgs> newEventHandler = (EventHandler<SetMeasurementParametersEventArgs>)System.Delegate.Remove(eventHandler2, value);
                        eventHandler = System.Threading.Interlocked.CompareExchange(ref setMeasurementParametersEvent, newEventHandler, eventHandler2);
                    }
                    while ((object)eventHandler != eventHandler2);
                }}
        /// <summary>
        /// Passes this instance as the sender whatever sender argument is given; the null check
        /// skips the call when there are no handlers.
        /// </summary>
        protected virtual void OnInitMeasurementEvent(object sender, InitMeasurementEventArgs eventArgs)
        {
            initMeasurementEvent?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Triggers event if observees are listening
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        protected virtual void OnSetMeasurementParametersEvent(object sender,
            SetMeasurementParametersEventArgs eventArgs)
        {
            // Reading the field once in the null-conditional call means a handler removed at the
            // same moment cannot cause a null call.
            setMeasurementParametersEvent?.Invoke(this, eventArgs);
        }
    }
}
