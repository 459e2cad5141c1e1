/*
 * Joins the scanner's hardware, storage and service interfaces, all handed to the constructor,
 * into one API for configuration, state, motion, imaging, uploads and licensing. Activity groups
 * run on their own long-running task, which builds an ExecutionContext, creates one executor per
 * activity attempt and keeps the contexts of the last five runs for results and redo. State is a
 * flag set rebuilt from live subsystem reads plus the shared ActivityState each time one of the
 * attached change handlers calls RefreshState. Live images come from a second background task that
 * trades containers through three queues under one lock. Configuration and scan parameters are
 * kept in DataContractSerializer files in the user config folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Hardware.ExtCam;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.Measurement.Decoders;
using Alrinor.Scanning.P20;
using Alrinor.Scanning.ScanControl.ContainerObservers;
using Alrinor.Scanning.ScanControl.Executors;


namespace Alrinor.Scanning.ScanControl
{
    /// <summary>
    /// Bundles the individual subsystems and joins them together.
    /// </summary>
    public class ScanControl : IDisposable
    {
        #region Private Constants

        /// <summary>
        /// All tracing of this class goes to the source named SCANCTRL. Its switch level decides
        /// whether the ShouldTrace branches, which log whole activities through
        /// ActivityLoggerVisitor, run at all.
        /// </summary>
        private static readonly TraceSource TraceSource = new TraceSource("SCANCTRL");

        /// <summary>
        /// Scanner configuration file. LoadConfiguration reads it once in the constructor, and
        /// every SetConfiguration overwrites it. The folder is taken from ScannerEnvironment when
        /// the instance is created.
        /// </summary>
        private readonly String configFileName =
            Path.Combine(ScannerEnvironment.Instance.UserConfigFolder, "ScanControl.config");

        /// <summary>
        /// Scan parameter file. LoadScanParameters reads it in the constructor and
        /// SetScanParameters rewrites it on each call.
        /// </summary>
        private readonly String _scanParametersConfigFileName =
            Path.Combine(ScannerEnvironment.Instance.UserConfigFolder, "ScanParameters.config");

        /// <summary>
        /// One serializer per file type, reused for both reading and writing, so the stored type
        /// must stay ScannerConfiguration.
        /// </summary>
        private readonly DataContractSerializer _configurationSerializer =
            new DataContractSerializer(typeof(ScannerConfiguration));

        private readonly DataContractSerializer _scanParameterSerializer =
            new DataContractSerializer(typeof(Measurement.ScanParameter));

        /// <summary>
        /// Image time per picture height, used by GetImageTime when auto exposure is on.
        /// GetImageTime only checks this table's keys and falls back to 640, so the other three
        /// tables must hold the same keys or InterpolateImageTime throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<int, double> ExtLifeImageTimeoutDictionary = new Dictionary<int, double>
        {
            {1920, 420},
            {960, 353},
            {640, 343}
        };
        /// <summary>
        /// Lower end of the first interpolation segment, the value at an exposure of 0 ms.
        /// </summary>
        private static readonly Dictionary<int, double> ExtFixedImageTimeoutDictionary = new Dictionary<int, double>
        {
            {1920, 335},
            {960, 218},
            {640, 212}
        };
        /// <summary>
        /// Value reached at 100 ms: the upper end of the first segment and the lower end of the
        /// second.
        /// </summary>
        private static readonly Dictionary<int, double> ExtManualImageTimeoutDictionary = new Dictionary<int, double>
        {
            {1920, 369},
            {960, 247},
            {640, 230}
        };
        /// <summary>
        /// Upper end of the second segment, reached at 300 ms (offset 100 plus range 200). Longer
        /// exposures extrapolate past it.
        /// </summary>
        private static readonly Dictionary<int, double> ExtAutoImageTimeoutDictionary = new Dictionary<int, double>
        {
            {1920, 377},
            {960, 298},
            {640, 281}
        };

        /// <summary>
        /// A GPS fix older than ten seconds is dropped by RemoveOutdatedGpsPosition the next time
        /// GetLastGpsPosition is called.
        /// </summary>
        private static readonly TimeSpan GpsPositionMaxAge = new TimeSpan(0, 0, 0, 10);

        #endregion

        #region Private Fields

        /// <summary>
        /// Local scan store. GetScanStore returns it when one of this machine's addresses appears
        /// in the control store's URIs.
        /// </summary>
        private readonly IScanStore _localScanStore;

        /// <summary>
        /// Local control store. It is used for "local", "localhost" or an own address, and as the
        /// fallback when a wake-up session cannot reach its configured store.
        /// </summary>
        private readonly IControlScanStore _localControlScanStore;

        private readonly IPowerManagement _powerManagement;

        private readonly ISensorControl _sensorControl;

        private readonly IWifiManager _wifiManager;
        private readonly IBluetoothManager _bluetoothManager;

        private readonly IPointKinModule _pointKinModule;

        private readonly ITimeBase _timeBase;

        private readonly Algorithm.TargetFitModule.ITargetFitModule _targetFitModule;

        private readonly IImageGrabber _imageGrabber;

        private readonly ITouchPanel _touchPanel;

        private readonly ILaserPlummet _plummet;

        private readonly IUpsideDownDetector _upsideDownManager;

        private readonly ILicenseManager _licenseManager;

        private readonly IFeatureManager _featureManager;

        private readonly ITemperatureSensor _temperatureSensor;

        private readonly IAngleSensor _angleSensor;

        private readonly ITiltSensor _tiltSensor;

        private readonly IExtCamera _extCamera;

        private readonly ITemperatureManagement _temperatureManagement;

        private readonly IWakeUpManager _wakeUpManager;

        private readonly IDisplayControl _displayControl;

        private readonly Algorithm.IWarmUpControl _warmUpControl;

        private readonly IMotorControl _motorControl;

        private readonly IPpsControl _ppsControl;

        private readonly ScanParameterValidator _scanParameterValidator;

        /// <summary>
        /// Drives the PIN lock behind IsPinLocked. GetState starts it whenever no group is
        /// executing and stops it while one runs, and ApplyConfiguration passes it the PIN
        /// settings.
        /// </summary>
        private readonly TimeoutManager _timeoutManager;

        /// <summary>
        /// Starts as a default configuration, so ApplyConfiguration's comparisons against
        /// CurrentConfiguration have a value even on the constructor's first call.
        /// </summary>
        private ScannerConfiguration _currentConfiguration = new ScannerConfiguration();

        /// <summary>
        /// Preview of the running activity. ExecuteActivity resets it to null before each activity,
        /// and executors set it through CurrentPreview.
        /// </summary>
        private LivePreview _liveWysiwyg;

        /// <summary>
        /// Last published state. The State setter raises StateChanged only when a new value differs
        /// from this one.
        /// </summary>
        private ScanControlState _state;

        /// <summary>
        /// Aggregation of all flags that we might need.
        /// </summary>
        private readonly ActivityState _activityState = new ActivityState();

        /// <summary>
        /// Single progress instance shared with every ExecutionContext, whose changes are forwarded
        /// through OnCurrentProgressChanged.
        /// </summary>
        private readonly ScanControlProgress _progress = new ScanControlProgress();

        /// <summary>
        /// Reusable 3 MiB (3,145,728 byte) snapshot buffer held weakly, so the garbage collector
        /// may reclaim it between snapshots. GetScanProfileSnapshot then allocates a new one.
        /// </summary>
        private WeakReference _weakRefToScanProfileShot = new WeakReference(new byte[1024 * 1024 * 3], false);

        /// <summary>
        /// Setup used by every Transform between user directions and sensor directions. It is
        /// replaced by SetCurrentSetup and never set to null by this class.
        /// </summary>
        private Setup _setup;

        /// <summary>
        /// When true, ApplyConfiguration switches the laser plummet as configured and forces a 500
        /// ms tilt refresh. When false, the plummet is forced off and the refresh override is
        /// removed.
        /// </summary>
        private bool _levelLaserPlummetViewModelActive;

        /// <summary>
        /// Background live image capture. GetLiveImage restarts it once it has ended, and a group
        /// run waits for it to stop.
        /// </summary>
        private Task _liveImageTask;

        /// <summary>
        /// The last time the Live Image was requested or DateTime.MinValue if the live image task was cancelled or never started.
        /// </summary>
        private DateTime lastLiveImageRequest;

        /// <summary>
        /// The last requested exposure, zoom and white balance. GetLiveImage writes them and
        /// CaptureLiveImages copies them into each container, both under _liveImageReadWriteLock.
        /// </summary>
        private int _requestExposureTime;

        private ImageWhiteBalance _requestWhiteBalance;

        private int _requestZoom;

        /// <summary>
        /// Use to lock the information about exposure, zoom and white balance that defines a live image.
        /// </summary>
        private readonly object _liveImageReadWriteLock = new object();

        /// <summary>
        /// Lets a faulted live image task's exception reach only one GetLiveImage caller. The flag
        /// is set back to true whenever a new task starts.
        /// </summary>
        private bool _throwLiveImageTaskException = true;

        /// <summary>
        /// Free containers waiting to be filled. Images delivered earlier and images that were
        /// never read come back here, so containers are reused rather than reallocated.
        /// </summary>
        private readonly Queue<LiveImage> _liveImagesWriting = new Queue<LiveImage>();

        /// <summary>
        /// Holds at most one image, the newest capture. Each new capture first moves any unread
        /// image back to the writing queue.
        /// </summary>
        private readonly Queue<LiveImage> _liveImagesReading = new Queue<LiveImage>();

        /// <summary>
        /// Images returned by the previous GetLiveImage call. The next call moves them back to the
        /// writing queue, so a caller may use an image only until it asks for the next one.
        /// </summary>
        private readonly Queue<LiveImage> _liveImagesDelivered = new Queue<LiveImage>();

        /// <summary>
        /// Contexts of up to five finished group runs, oldest first. They serve GetLastResults,
        /// GetLastFinishedActivityGroup and redo.
        /// </summary>
        private readonly Queue<ExecutionContext> _executionContexts = new Queue<ExecutionContext>();

        private readonly ManualResetEvent _disposeEvent = new ManualResetEvent(false);

        /// <summary>
        /// Replaced with a new source at the start of each group run. Cancel, Suspend and Resume
        /// act on the current source and do nothing before the first run.
        /// </summary>
        private ICancellationTokenSourceEx _cancellationTokenSource;

        /// <summary>
        /// Latest external camera live frame. GetLastExtLiveImage hands it out once and then clears
        /// it.
        /// </summary>
        private byte[] _lastLiveImage;

        /// <summary>
        /// Guards _lastLiveImage. It is also the monitor that GetLastExtLiveImage waits on and
        /// OnExtCamLiveImage pulses.
        /// </summary>
        private readonly object _lockCamExtLiveImage = new object();

        /// <summary>
        /// Latest valid GPS fix, or null. Invalid messages never overwrite it, and
        /// GetLastGpsPosition clears it once it is older than GpsPositionMaxAge.
        /// </summary>
        private GpsPosition _lastGpsPosition;

        private Measurement.ScanParameter _scanParameters;

        private ProfilerScanLineObserver _scanProfilerStorageObserver;

        private ScanProfilePreviewLineObserver _scanProfilePreviewLineObserver;

        #endregion

        #region Events

        /// <summary>
        /// Event - raised whenever the active power source changes.
        /// </summary>
        public event EventHandler<ActivePowerSourceChangedArgs> ActivePowerSourceChanged;

        /// <summary>
        /// Event - raised when progress has changed.
        /// </summary>
        public event EventHandler<ProgressEventArgs> ProgressChanged;

        /// <summary>
        /// Event - raised when there is a new notification for the user.
        /// </summary>
        public event EventHandler<Notification> Notification;

        /// <summary>
        /// Event - raised when the ScanParameters were changed
        /// </summary>
        public event EventHandler<ScanParametersChangedEventArgs> ScanParametersChangedEvent;

        /// <summary>
        /// Event - raised when the <see cref="State"/> changed.
        /// </summary>
        public event EventHandler<ScanControlStateChangedArgs> StateChanged;

        /// <summary>
        /// Raised when the power info or signaling info changed.
        /// </summary>
        public event EventHandler<PowerInfoChangedArgs> PowerInfoChanged;

        /// <summary>
        /// Raised when new disk information is available.
        /// </summary>
        public event EventHandler<DiskInfoChangedEventArgs> DiskInfoChanged;

        /// <summary>
        /// Raised when new wakeup information is available.
        /// </summary>
        public event EventHandler<WakeUpInfoChangedEventArgs> WakeUpInfoChanged;

        /// <summary>
        /// Event raised when the scanner is upside down.
        /// </summary>
        public event EventHandler<UpsideDownEventArgs> UpsideDownChanged;
        
        #endregion

        #region Constructor

        /// <summary>
        /// Wires the subsystems together in a fixed order. Configuration is applied and State is
        /// computed once before AttachStateHandlers and the other subscriptions are made, so later
        /// subsystem changes reach State only through the handlers that call RefreshState.
        /// </summary>
        public ScanControl(IScanStore localScanStore, IControlScanStore localControlScanStore, ISensorControl sensorControl,
            IImageGrabber imageGrabber, IPowerManagement powerManagement, IPointKinModule kinModule, ITimeBase timeBase,
            Algorithm.TargetFitModule.ITargetFitModule targetFitModule, ITouchPanel touchPanel, ILaserPlummet plummet,
            IUpsideDownDetector upsideDownDet, IWifiManager wifimanager, IBluetoothManager bluetoothmanager,
            ILicenseManager licManager, IFeatureManager featureManager, ITemperatureSensor temperatureSensor,
            ITemperatureManagement temperatureManagement, ITiltSensor tiltSensor, IAngleSensor angleSensor,
            IExtCamera canonCamera, IGpsServer gpsServer, Algorithm.IWarmUpControl warmUpControl,
            IMotorControl motorControl, IPpsControl ppsControl, IWakeUpManager wakeUpManager,
            IDisplayControl displayControl)
        {
            _localScanStore = localScanStore;
            _localControlScanStore = localControlScanStore;
            _sensorControl = sensorControl;
            _powerManagement = powerManagement;
            _pointKinModule = kinModule;
            _timeBase = timeBase;
            _targetFitModule = targetFitModule;
            _imageGrabber = imageGrabber;
            _touchPanel = touchPanel;
            _plummet = plummet;
            _upsideDownManager = upsideDownDet;
            _wifiManager = wifimanager;
            _bluetoothManager = bluetoothmanager;
            _licenseManager = licManager;
            _featureManager = featureManager;
            _temperatureSensor = temperatureSensor;
            _temperatureManagement = temperatureManagement;
            _tiltSensor = tiltSensor;
            _angleSensor = angleSensor;
            _extCamera = canonCamera;
            _warmUpControl = warmUpControl;
            _motorControl = motorControl;
            _ppsControl = ppsControl;
            _wakeUpManager = wakeUpManager;
            _displayControl = displayControl;
            // The validator is bound to the scanner type reported by the license manager at
            // construction time.
            _scanParameterValidator = new ScanParameterValidator(_licenseManager.ScannerType);
            _timeoutManager = new TimeoutManager();

            // This is a static hook on Setup, so it applies to every Setup instance in the
            // process, not only this controller's.
            Setup.ResectionCalculator = ResectionCalculator.CalculateResection;
            // The kin module runs without tilt correction until OnTiltChanged passes a real value
            // while compensation is Dynamic.
            _pointKinModule.ChangeTilt(Tilt.OutOfRange);

            // The placeholder setup keeps _setup non-null for Transform calls. Its GPS position is
            // null here, because no GPS handler is attached yet and the field starts as null.
            GpsPosition gpsPosition = GetLastGpsPosition();
            SetCurrentSetup(new Setup("Dummy", SetupMethod.Unknown, Point.EmptyControlPoint, _licenseManager.SerialNumber,
                _licenseManager.ScannerType.ToString(), _licenseManager.OverAllFwPackageVersionInfo.ToString(),
                0, 0, 0, 0, gpsPosition));

            // The default configuration is applied first to put the hardware in a known state. The
            // stored file is then sanitized, applied and saved, so the file on disk ends up
            // holding the sanitized values.
            ApplyConfiguration(CurrentConfiguration);
            ScannerConfiguration configuration = SanitizeConfiguration(LoadConfiguration());
            SetConfiguration(configuration);
            // This is set only after both applies, so both ran with the plummet off and no tilt
            // refresh override.
            _levelLaserPlummetViewModelActive = true;

            // A Wi-Fi switch that was never set, or a Wi-Fi state of Failure, is forced to off and
            // written back to the manager.
            WifiConfiguration wifiConfiguration = _wifiManager.GetWifiConfiguration();
            if (wifiConfiguration.WifiSwitch == WifiSwitch.NotSet || wifiConfiguration.State == WifiState.Failure)
            {
                wifiConfiguration.WifiSwitch = WifiSwitch.WifiOff;
                _wifiManager.SetWifiConfiguration(wifiConfiguration);
            }

            // A Bluetooth switch that was never set is stored as off.
            BluetoothConfiguration bluetoothConfiguration = _bluetoothManager.GetBluetoothConfiguration();
            if (bluetoothConfiguration.BluetoothSwitch == BluetoothSwitch.NotSet)
            {
                bluetoothConfiguration.BluetoothSwitch = BluetoothSwitch.BluetoothOff;
                _bluetoothManager.SetBluetoothConfiguration(bluetoothConfiguration);
            }
            // GPS data over Bluetooth is subscribed here only when Bluetooth is already on. Later
            // changes pass the same handler through SetBluetoothConfiguration.
            if (bluetoothConfiguration.BluetoothSwitch == BluetoothSwitch.BluetoothOn)
            {
                _bluetoothManager.AttachDataReceivedHandler(OnGpsMessageReceived);
            }

            // Tilt changes are forwarded to the kin module by OnTiltChanged whenever compensation
            // is supported.
            TiltSensor.Tilt.ValueChanged += OnTiltChanged;
            _scanParameters = LoadScanParameters();

            powerManagement.ActivePowerSource.ValueChanged += OnActivePowerSourceValueChanged;
            powerManagement.PowerInfosChanged += OnPowerInfosChanged;
            // Both shutdown and restart cancel a running group through its current token source.
            powerManagement.ShutDownInitiated += Cancel;
            powerManagement.RestartInitiated += Cancel;
            gpsServer.ReceivedMessageEvent += OnGpsMessageReceived;
            WakeUpManager.WakeUp += OnWakeUp;
            CurrentProgress.ProgressChangedEvent += OnCurrentProgressChanged;

            // The time stamp is discarded. Computing the state here also starts the timeout
            // manager, since no group is executing yet.
            long timeStamp;
            State = GetState(out timeStamp);
            AttachStateHandlers();

            _localScanStore.DiskInfoChanged += OnDiskInfoChanged;
            _wakeUpManager.WakeUpInfoChanged += OnWakeUpInfoChanged;
            _upsideDownManager.UpsideDownChanged += OnUpsideDownChanged;
        }

        /// <summary>
        /// Every handler attached here only recomputes State. A subsystem whose changes should show
        /// in State needs a subscription here or a RefreshState call at its change point.
        /// </summary>
        private void AttachStateHandlers()
        {
            ((INotifyPropertyChanged)_sensorControl).PropertyChanged += OnSensorControlPropertyChanged;
            _activityState.CurrentChanged += OnActivityStateChanged;
            _extCamera.CameraChanged += OnExtCameraChanged;
            _imageGrabber.CameraStateChanged += OnCameraStateChanged;
            _temperatureManagement.OutOfTemperatureRange.ValueChanged += OnOutOfTemperatureRangeChanged;
            _powerManagement.ShutdownRequested += OnShutdownRequested;
            _wifiManager.WifiStateChanged += OnWifiStateChanged;
            _wifiManager.WifiConnectionStateChanged += OnWifiConnectionStateChanged;
            _bluetoothManager.StateChanged += OnBluetoothStateChanged;
            _tiltSensor.TiltValidChanged += OnTiltValidChanged;
        }

        #endregion

        #region State

        /// <summary>
        /// Setting an equal value raises nothing, so many handlers refreshing at once produce one
        /// StateChanged per real change.
        /// </summary>
        public ScanControlState State
        {
            get { return _state; }
            set
            {
                if (_state == value)
                {
                    return;
                }
                _state = value;
                OnStateChanged(_state);
            }
        }

        private void OnActivePowerSourceValueChanged(PowerSourceSelectedId oldValue, PowerSourceSelectedId newValue)
        {
            OnActivePowerSourceChanged(newValue);
        }

        /// <summary>
        /// Builds a fresh PowerInfo from the current source infos and ignores the event's own
        /// arguments.
        /// </summary>
        private void OnPowerInfosChanged(object sender, EventArgs e)
        {
            OnPowerInfoChanged(new PowerInfoChangedArgs(GetPowerInfo()));
        }

        private void OnCurrentProgressChanged(object sender, ProgressEventArgs e)
        {
            OnProgressChanged(e);
        }

        /// <summary>
        /// Runs a scheduled wake-up session only when the sensor is Ready and no wake-up is already
        /// running. A Faulted sensor is logged with its own message, and any other state is logged
        /// as "in use".
        /// </summary>
        private void OnWakeUp(object sender, WakeUpEventArgs e)
        {
            if (_sensorControl.State == SensorControlState.Faulted)
            {
                TraceSource.TraceEvent(TraceEventType.Warning, 0,
                    "Wake Up Task {0:yy-MM-dd_HH-mm-ss} skipped, scanner is in faulted state.", DateTime.Now);
                return;
            }
            if (_sensorControl.State != SensorControlState.Ready || _wakeUpManager.IsWakeUpRunning)
            {
                TraceSource.TraceEvent(TraceEventType.Warning, 0,
                    "Wake Up Task {0:yy-MM-dd_HH-mm-ss} skipped, scanner is in use.", DateTime.Now);
                return;
            }

            // The running flag is set and State is refreshed before connecting, so
            // WakeUpActivityRunning shows for the whole session. OnWakeUpFinished clears it.
            _wakeUpManager.IsWakeUpRunning = true;
            RefreshState("WakeupManger (Running)");

            IControlScanStore controlScanStore;
            // If the session's store cannot be reached, the session still runs and writes to the
            // local control store instead.
            try
            {
                controlScanStore = GetControlScanStore(e.ScanStoreConnection);
            }
            catch (Exception ex)
            {
                TraceSource.TraceEvent(TraceEventType.Warning, 0,
                    "Connection to ControlScanStore {0} failed: {1}.\n Using local storage", e.ScanStoreConnection, ex.Message);
                controlScanStore = _localControlScanStore;
            }

            // A new project and setup are created in the scan store and become the current setup,
            // replacing the setup that was active before the wake-up.
            IScanStore scanStore = GetScanStore(controlScanStore);
            Setup setup = scanStore.InitProject(e.ProjectName, "Wake Up Session", e.StationId, GetSystemInfo(), GetLastGpsPosition());
            SetCurrentSetup(setup);

            // Dynamic compensation with an invalid tilt is switched off for the session, and the
            // flag tells OnWakeUpFinished to turn it back on. Each switch goes through
            // SetConfiguration, so each also rewrites the configuration file.
            if (CurrentConfiguration.TiltCompensation == TiltCompensation.Dynamic && !TiltSensor.Tilt.Value.Valid)
            {
                SetTiltCompensation(TiltCompensation.Off);
                _wakeUpManager.IsTiltCompensationDeactivated = true;
            }

            // The laser direction and face are captured now so OnWakeUpFinished can restore them
            // after homing.
            Face face;
            SensorDirection direction = _sensorControl.GetLaserDirection(out face);
            ActivityGroup activityGroup = _wakeUpManager.GetActivityGroup(GetCurrentAz());
            // DoActivityGroup returns Guid.Empty when it rejects the group without starting a
            // task, so the callback would never run. The finish step is then called directly so
            // the running flag and tilt setting are restored.
            if (DoActivityGroup(activityGroup, controlScanStore, () => OnWakeUpFinished(direction, face)) == Guid.Empty)
            {
                OnWakeUpFinished(direction, face);
            }
        }

        /// <summary>
        /// Clears the running flag first, restores tilt compensation if the session turned it off,
        /// then homes and moves the laser back to the direction saved in OnWakeUp.
        /// </summary>
        private void OnWakeUpFinished(SensorDirection direction, Face face)
        {
            _wakeUpManager.IsWakeUpRunning = false;
            RefreshState("WakeupManger (Finished)");
            if (_wakeUpManager.IsTiltCompensationDeactivated)
            {
                SetTiltCompensation(TiltCompensation.Dynamic);
                _wakeUpManager.IsTiltCompensationDeactivated = false;
            }
            _sensorControl.MoveToHomePosition();
            _sensorControl.MoveLaser(direction, face, MoveModes.Restore);
        }

        public TiltCompensation GetTiltCompensation()
        {
            return CurrentConfiguration.TiltCompensation;
        }

        /// <summary>
        /// Copies the current configuration, changes one field and goes through SetConfiguration,
        /// so the change reaches the hardware and the file in one step.
        /// </summary>
        public void SetTiltCompensation(TiltCompensation tiltCompensation)
        {
            var configuration = new ScannerConfiguration(CurrentConfiguration);
            configuration.TiltCompensation = tiltCompensation;
            SetConfiguration(configuration);
        }

        /// <summary>
        /// Maps the CancelScanWhenTiltOutOfRange flag: true gives CancelScan and false gives
        /// Continue. SetTiltOutOfRangeHandling does the reverse mapping.
        /// </summary>
        public OutOfRangeHandling GetTiltOutOfRangeHandling()
        {
            if (!CurrentConfiguration.CancelScanWhenTiltOutOfRange)
            {
                return OutOfRangeHandling.Continue;
            }
            return OutOfRangeHandling.CancelScan;
        }

        public void SetTiltOutOfRangeHandling(OutOfRangeHandling outOfRangeHandling)
        {
            var configuration = new ScannerConfiguration(CurrentConfiguration);
            configuration.CancelScanWhenTiltOutOfRange = outOfRangeHandling == OutOfRangeHandling.CancelScan;
            SetConfiguration(configuration);
        }

        /// <summary>
        /// Every GPS message is traced. A message that does not parse to a valid position leaves
        /// the previous fix in place, and that fix then ages out after ten seconds.
        /// </summary>
        private void OnGpsMessageReceived(EventArgs e)
        {
            var gpsMessage = e as IGpsMessage;
            if (gpsMessage != null)
            {
                TraceSource.TraceInformation(gpsMessage.Message);
                var position = new GpsPosition(gpsMessage.Message, gpsMessage.Source);
                if (position.IsValid)
                {
                    _lastGpsPosition = position;
                }
                if (_lastGpsPosition != null)
                {
                    TraceSource.TraceEvent(TraceEventType.Information, 0, _lastGpsPosition.ToString());
                }
            }
        }

        /// <summary>
        /// Merges the subsystem flags with the activity flags. It has a side effect: the timeout
        /// manager is stopped while ExecutingActivityGroup is set and started otherwise, so each
        /// call also drives the PIN lock timer. Idle is added exactly when no group is executing.
        /// </summary>
        public ScanControlState GetState(out long timeStamp)
        {
            ScanControlState subsystemState = GetSubsystemState();
            ScanControlState state = subsystemState | _activityState.Current;
            if (state.CheckFlag(ScanControlState.ExecutingActivityGroup))
            {
                _timeoutManager.Stop();
            }
            else
            {
                _timeoutManager.Start();
                state |= ScanControlState.Idle;
            }
            timeStamp = _timeBase.GetTimeStamp();
            return state;
        }

        /// <summary>
        /// The source text only appears in the trace and does not affect the computed state.
        /// </summary>
        private void RefreshState(string source)
        {
            TraceSource.TraceInformation("Refresh state by {0}", source);
            long timeStamp;
            State = GetState(out timeStamp);
        }

        /// <summary>
        /// Rebuilds the flags from scratch on each call from live subsystem reads. Nothing is
        /// cached between calls.
        /// </summary>
        private ScanControlState GetSubsystemState()
        {
            ScanControlState state = 0;
            if (_wakeUpManager.IsWakeUpRunning)
            {
                state |= ScanControlState.WakeUpActivityRunning;
            }
            if (_extCamera.IsReady)
            {
                state |= ScanControlState.ExtCameraReady;
                if (_extCamera.ManualMode)
                {
                    state |= ScanControlState.ExtCameraManualMode;
                }
            }
            // A camera fault and a Faulted sensor both set the same Faulted flag, so State alone
            // cannot tell them apart; GetDetailedFaultedState looks only at the sensor.
            if (ImageGrabber.CameraFaulted)
            {
                state |= ScanControlState.Faulted;
            }
            if (_temperatureManagement.OutOfTemperatureRange.Value)
            {
                state |= ScanControlState.OutOfTemperatureRange;
            }
            if (_powerManagement.ShutDownRequestPending)
            {
                state |= ScanControlState.ShutdownRequested;
            }
            if (_wifiManager.State == WifiState.On)
            {
                state |= ScanControlState.WifiOn;
            }
            if (_wifiManager.GetConnectionState() == WifiConnectionState.EnabledAndConnected)
            {
                state |= ScanControlState.WifiConnected;
            }
            if (_bluetoothManager.State == BluetoothState.On)
            {
                state |= ScanControlState.BluetoothOn;
            }
            if (!TiltSensor.Tilt.Value.Valid)
            {
                state |= ScanControlState.TiltInvalid;
            }
            if (ScanProfilerStorageObserver != null && ScanProfilerStorageObserver.IsRecording)
            {
                state |= ScanControlState.ProfilerRecording;
            }

            // Sensor flags are cumulative: Rotating also sets Ready and Connected, and Ready also
            // sets Connected. Moving sets only SensorMoving, and Disconnected or Connecting set
            // nothing. Any state not listed is treated as connected, ready and busy.
            switch (_sensorControl.State)
            {
                case SensorControlState.Connected:
                    state |= ScanControlState.SensorConnected;
                    break;
                case SensorControlState.Ready:
                    state |= ScanControlState.SensorConnected;
                    state |= ScanControlState.SensorReady;
                    break;
                case SensorControlState.Rotating:
                    state |= ScanControlState.SensorConnected;
                    state |= ScanControlState.SensorReady;
                    state |= ScanControlState.SensorRotating;
                    break;
                case SensorControlState.Moving:
                    state |= ScanControlState.SensorMoving;
                    break;
                case SensorControlState.Faulted:
                    state |= ScanControlState.Faulted;
                    break;
                case SensorControlState.Disconnected:
                case SensorControlState.Connecting:
                    break;
                default:
                    state |= ScanControlState.SensorConnected;
                    state |= ScanControlState.SensorReady;
                    state |= ScanControlState.SensorBusy;
                    break;
            }

            if (ImageGrabber.CameraInitialized)
            {
                state |= ScanControlState.CameraInitialized;
            }
            if (CurrentConfiguration.TiltCompensation == TiltCompensation.Dynamic)
            {
                state |= ScanControlState.TiltCompensationOn;
            }
            // The touch panel is optional, so a null panel simply contributes no flag.
            if (_touchPanel != null && _touchPanel.NeedsCalibration)
            {
                state |= ScanControlState.TouchCalibrationNeeded;
            }
            return state;
        }

        #endregion

        #region Information

        /// <summary>
        /// Builds a new Features snapshot on every read, so each access, including those in
        /// SanitizeConfiguration and OnTiltChanged, queries the feature manager again.
        /// </summary>
        public Features Features
        {
            get
            {
                var features = new Features();
                features.IsCameraSupported = _featureManager.IsCameraSupported;
                features.IsExtCameraSupported = _featureManager.IsExtCameraSupported;
                features.IsCompensationSupported = _featureManager.IsCompensationSupported;
                features.IsMaxRangeSupported = _featureManager.IsMaxRangeSupported;
                features.IsFullSpeedSupported = _featureManager.IsFullSpeedSupported;
                features.ResectionSetupMethodSupported = _featureManager.ResectionSetupMethodSupported;
                features.SetAzimuthSetMethodSupported = _featureManager.SetAzimuthSetMethodSupported;
                features.IsPhaseBased = _featureManager.IsPhaseBased;
                features.IsCheckAndAdjustSupported = _featureManager.IsCheckAndAdjustSupported;
                features.IsApiEnabledSupported = _featureManager.IsApiEnabledSupported;
                features.HasFiberLaser = _featureManager.HasFiberLaser;
                features.HasCameraFilterV2 = _featureManager.HasCameraFilterV2;
                features.HasCameraBoardNewAdvOrSdram = _featureManager.HasCameraBoardNewAdvOrSdram;
                features.HasWirelessConnections = _featureManager.HasWirelessConnections;
                features.HasMetalCoatedPrism = _featureManager.HasMetalCoatedPrism;
                features.HasBaseboard3 = _featureManager.HasBaseboard3;
                features.HasEpcRingBoard = _featureManager.HasEpcRingBoard;
                features.TotalPhysicalMemoryInGB = _featureManager.TotalPhysicalMemoryInGB;
                return features;
            }
        }

        internal IScanStore LocalScanStore
        {
            get { return _localScanStore; }
        }

        internal ScannerConfiguration CurrentConfiguration
        {
            get { return _currentConfiguration; }
        }

        /// <summary>
        /// Gathers identity and license data from the license manager, plus the machine name from
        /// the environment.
        /// </summary>
        public SystemInfo GetSystemInfo()
        {
            var systemInfo = new SystemInfo();
            systemInfo.EquipmentNr = _licenseManager.EquipmentNumber;
            systemInfo.FirmwareNr = _licenseManager.OverAllFwPackageVersionInfo.ToFirmwareNrString();
            systemInfo.InstrumentType = _licenseManager.ScannerType.ToString();
            systemInfo.MaintainanceEnd = _licenseManager.GetMaintenanceDate();
            systemInfo.SerialNr = _licenseManager.SerialNumber;
            systemInfo.BuildNr = _licenseManager.AppsVersionInfo;
            systemInfo.MachineName = Environment.MachineName;
            systemInfo.DemoModeActive = _licenseManager.DemoModeActive;
            systemInfo.ProductionModeActive = _licenseManager.ProductionModeActive;
            systemInfo.SystemLanguage = "";
            return systemInfo;
        }

        /// <summary>
        /// Looks only at the inner exception message of the sensor's last error. The checks run in
        /// sequence without else, so the last match wins, and no match leaves None. Two cases
        /// compare against enum names through ToString, and two compare against fixed numeric
        /// strings.
        /// </summary>
        public DetailedFaultedState GetDetailedFaultedState()
        {
            DetailedFaultedState detailedState = DetailedFaultedState.None;
            if (_sensorControl != null)
            {
                Exception lastError = _sensorControl.LastError;
                if (lastError != null && lastError.InnerException != null)
                {
                    string message = lastError.InnerException.Message;
                    if (message.Equals("1805"))
                    {
                        detailedState = DetailedFaultedState.EncoderError;
                    }
                    if (message.Equals(DetailedFaultedState.LaserError.ToString()))
                    {
                        detailedState = DetailedFaultedState.LaserError;
                    }
                    if (message.Equals("789"))
                    {
                        detailedState = DetailedFaultedState.MotorError;
                    }
                    if (message.Equals(DetailedFaultedState.CommunicationError.ToString()))
                    {
                        detailedState = DetailedFaultedState.CommunicationError;
                    }
                }
            }
            return detailedState;
        }

        public PowerInfo GetPowerInfo()
        {
            // Indexes all three power sources, so the manager's dictionary must contain each of
            // these keys.
            return new PowerInfo(_powerManagement.PowerSourceInfos[PowerSourceId.InternalBattery],
                _powerManagement.PowerSourceInfos[PowerSourceId.ExternalBattery],
                _powerManagement.PowerSourceInfos[PowerSourceId.ExternalPower]);
        }

        /// <summary>
        /// Returns the shared progress object itself, which a running group keeps updating.
        /// </summary>
        public ScanControlProgress GetProgress()
        {
            lock (CurrentProgress)
            {
                return CurrentProgress;
            }
        }

        public LivePreview GetLivePreview()
        {
            // Never returns null: when no activity has set a preview, an empty LivePreview is
            // created.
            return CurrentPreview ?? new LivePreview();
        }

        #endregion

        #region Wireless

        public WifiConfiguration GetWifiConfiguration()
        {
            WifiConfiguration wifiConfiguration = _wifiManager.GetWifiConfiguration();
            return wifiConfiguration;
        }

        public void SetWifiConfiguration(WifiConfiguration wifiConfiguration)
        {
            _wifiManager.SetWifiConfiguration(wifiConfiguration);
        }

        public void EnableIPerf()
        {
            _wifiManager.EnableIPerf();
        }

        public void DisableIPerf()
        {
            _wifiManager.DisableIPerf();
        }

        public bool IsWifiAccessPointAvailable()
        {
            return _wifiManager.IsWifiAccessPointAvailable();
        }

        public BluetoothConfiguration GetBluetoothConfiguration()
        {
            BluetoothConfiguration bluetoothConfiguration = _bluetoothManager.GetBluetoothConfiguration();
            return bluetoothConfiguration;
        }

        public void SetBluetoothConfiguration(BluetoothConfiguration bluetoothConfiguration)
        {
            // Passes the GPS handler along so the manager can attach it if this configuration
            // turns Bluetooth on.
            _bluetoothManager.SetBluetoothConfiguration(bluetoothConfiguration, OnGpsMessageReceived);
        }

        public string GetBluetoothDeviceAddress()
        {
            return _bluetoothManager.ReadDeviceAddress();
        }

        public string GetBluetoothVersionInformation()
        {
            return _bluetoothManager.ReadVersionInformation();
        }

        #endregion

        #region Wake Up

        public WakeUpInfo GetWakeUpInfo()
        {
            return _wakeUpManager.GetWakeUpInfo();
        }

        public WakeUpSessionConfiguration GetWakeUpSessionConfiguration()
        {
            return _wakeUpManager.GetWakeUpSessionConfiguration();
        }

        /// <summary>
        /// Estimates the session duration before handing the configuration to the wake-up manager.
        /// It builds the session's activity group and adds up the estimate of each activity, and
        /// activities without an estimate add nothing. On any exception the failure is logged and
        /// the sum reached so far is stored, which is zero if the failure came first.
        /// </summary>
        public void SetWakeUpSessionConfiguration(WakeUpSessionConfiguration wakeUpSessionConfiguration)
        {
            TimeSpan estimatedTime = TimeSpan.Zero;
            try
            {
                double resolution = wakeUpSessionConfiguration.ScanParameter.CurrentScanSetting.ResolutionInMmAt10Metters;
                bool lookupTableAvailable = IsLookupTableAvailable(resolution, LookupTableTemperature.Any);
                ActivityGroup activityGroup = wakeUpSessionConfiguration.GetActivityGroup(0, lookupTableAvailable, false);
                foreach (Activity activity in activityGroup.Activities)
                {
                    // The estimate is made as if the scanner were idle, so while a scan or imaging
                    // runs every activity returns null and the stored estimate is zero.
                    TimeSpan? activityTime = GetEstimatedTime(activity, false);
                    if (activityTime.HasValue)
                    {
                        estimatedTime += activityTime.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceSource.TraceEvent(TraceEventType.Warning, 0, "Could not estimate time: {0}", ex.Message);
            }
            wakeUpSessionConfiguration.EstimatedTime = estimatedTime;
            _wakeUpManager.SetWakeUpSessionConfiguration(wakeUpSessionConfiguration);
        }

        #endregion

        #region Synchronisation and Power Options

        public bool GetSynchState()
        {
            return _sensorControl.GetSynchState();
        }

        /// <summary>
        /// Unpacks the sensor's out values into a SynchInfo. The total drift is multiplied by 1e-6
        /// before being stored, so 2,500,000 becomes 2.5.
        /// </summary>
        public SynchInfo GetSynchInfo()
        {
            int synchronisationCounter;
            string lastReceivedNmeaMessage;
            int nmeaChecksumFailureCounter, nmeaWithoutPpsCounter;
            double totalDrift, driftInPpm;
            _sensorControl.GetSynchInfo(out synchronisationCounter, out lastReceivedNmeaMessage,
                out nmeaChecksumFailureCounter, out nmeaWithoutPpsCounter, out totalDrift, out driftInPpm);

            var synchInfo = new SynchInfo();
            synchInfo.SynchronisationCounter = synchronisationCounter;
            synchInfo.LastReceivedNmeaMessage = lastReceivedNmeaMessage;
            synchInfo.NmeaChecksumFailureCounter = nmeaChecksumFailureCounter;
            synchInfo.NmeaWithoutPpsCounter = nmeaWithoutPpsCounter;
            synchInfo.TotalDriftInMs = totalDrift * 1e-06;
            synchInfo.DriftInPpm = driftInPpm;
            return synchInfo;
        }

        public PowerOptionConfiguration GetPowerOptionConfiguration()
        {
            var powerOptionConfiguration = new PowerOptionConfiguration();
            powerOptionConfiguration.BaseBoardAutoRun = _powerManagement.AutoRunFlag;
            return powerOptionConfiguration;
        }

        public void SetPowerOptionConfiguration(PowerOptionConfiguration powerOptionConfiguration)
        {
            // Copies the auto-run option straight to the power management flag.
            if (powerOptionConfiguration.BaseBoardAutoRun)
            {
                _powerManagement.AutoRunFlag = true;
                return;
            }
            _powerManagement.AutoRunFlag = false;
        }

        #endregion

        #region Configuration

        public ScannerConfiguration GetConfiguration()
        {
            return CurrentConfiguration;
        }

        /// <summary>
        /// A null configuration is ignored. The apply runs before the save, so a configuration
        /// whose apply throws is never written to the file.
        /// </summary>
        public void SetConfiguration(ScannerConfiguration configuration)
        {
            if (configuration == null)
            {
                return;
            }
            ApplyConfiguration(configuration);
            SaveConfiguration(configuration);
        }

        public void SetLevelLaserPlummetViewModelActive(bool activate)
        {
            _levelLaserPlummetViewModelActive = activate;
        }

        /// <summary>
        /// Pushes each setting to its subsystem and only then makes the configuration current.
        /// While this runs, CurrentConfiguration still holds the previous values, which the fan and
        /// tilt comparisons rely on.
        /// </summary>
        internal void ApplyConfiguration(ScannerConfiguration configuration)
        {
            TraceSource.TraceInformation("Apply Config: {0}", configuration);

            if (_levelLaserPlummetViewModelActive)
            {
                TiltSensor.OverrideRefreshRate(TimeSpan.FromMilliseconds(500));
                _plummet.SetPlummet(configuration.LaserPlummetOn, configuration.LaserPlummetIntensity);
            }
            else
            {
                TiltSensor.OverrideRefreshRate(null);
                _plummet.SetPlummet(false, configuration.LaserPlummetIntensity);
            }

            // Off or Unsupported stops tilt correction at once. Switching to Dynamic does not feed
            // a value here; it waits for the next tilt change in OnTiltChanged.
            if (configuration.TiltCompensation == TiltCompensation.Off ||
                configuration.TiltCompensation == TiltCompensation.Unsupported)
            {
                _pointKinModule.ChangeTilt(Tilt.OutOfRange);
            }

            // Turning the fan off disables regulation and sets intensity 0. Automatic regulation
            // is turned back on only on the change from off to on, so other applies leave the fan
            // settings alone.
            if (configuration.CoolingFanOff)
            {
                _temperatureManagement.AutomaticFanIntensityRegulation.Value = false;
                _temperatureManagement.FanIntensity.Value = 0;
            }
            else if (CurrentConfiguration.CoolingFanOff)
            {
                _temperatureManagement.AutomaticFanIntensityRegulation.Value = true;
            }

            // The azimuth motor is switched only when the requested value differs from the motor's
            // current state. A null switch leaves the motor as it is.
            if (configuration.AzimuthMotorSwitch.HasValue &&
                configuration.AzimuthMotorSwitch.Value != _motorControl.IsAzMotorActive.Value)
            {
                if (configuration.AzimuthMotorSwitch.Value)
                {
                    _motorControl.ActivateAzMotor();
                }
                else
                {
                    _motorControl.DeactivateAzMotor();
                }
            }

            // This sets a static field, so the setting affects every P20GeoCom user in the
            // process, not only this controller.
            if (configuration.OptimizedGeoComMode == OptimizedGeoComMode.On ||
                configuration.OptimizedGeoComMode == OptimizedGeoComMode.Always)
            {
                P20GeoCom.COM_SendStringSize = 4;
            }
            else
            {
                P20GeoCom.COM_SendStringSize = 0;
            }

            // A null baud rate or brightness leaves the current hardware value unchanged.
            if (configuration.PpsBaudrate.HasValue)
            {
                PpsControl.PpsBaudrate = configuration.PpsBaudrate.Value;
            }

            if (configuration.DisplayBrightnessInPercent.HasValue)
            {
                _displayControl.SetBrightness(configuration.DisplayBrightnessInPercent.Value);
            }

            // The PIN lock counts as active only while attempts remain. The timeout is multiplied
            // by 60 before it reaches the manager, so 5 becomes 300.
            if (configuration.PinCodeConfiguration != null)
            {
                bool pinActive = configuration.PinCodeConfiguration.Active &&
                                 configuration.PinCodeConfiguration.RemainingAttempts > 0;
                _timeoutManager.Update(pinActive, configuration.PinCodeConfiguration.Timeout * 60);
            }

            // The previous tilt mode is read before the swap so State is refreshed only on a
            // change. The refresh comes after the swap so GetSubsystemState sees the new mode.
            TiltCompensation previousTiltCompensation = _currentConfiguration.TiltCompensation;
            _currentConfiguration = configuration;
            if (_currentConfiguration.TiltCompensation != previousTiltCompensation)
            {
                RefreshState("Configuration (TiltCompensation)");
            }
        }

        /// <summary>
        /// Works on a copy and resets settings that must not carry over a restart: fan on, azimuth
        /// motor on, default PPS baud rate, and GeoCom off unless it is set to Always. A stored Off
        /// compensation comes back as Dynamic, and a scanner without compensation support gets
        /// Unsupported with no cancel on tilt.
        /// </summary>
        private ScannerConfiguration SanitizeConfiguration(ScannerConfiguration loadedConfiguration)
        {
            var configuration = new ScannerConfiguration(loadedConfiguration);
            if (configuration.TiltCompensation == TiltCompensation.Off)
            {
                configuration.TiltCompensation = TiltCompensation.Dynamic;
            }
            if (!Features.IsCompensationSupported)
            {
                configuration.TiltCompensation = TiltCompensation.Unsupported;
                configuration.CancelScanWhenTiltOutOfRange = false;
            }
            configuration.CoolingFanOff = false;
            configuration.AzimuthMotorSwitch = true;
            if (configuration.OptimizedGeoComMode != OptimizedGeoComMode.Always)
            {
                configuration.OptimizedGeoComMode = OptimizedGeoComMode.Off;
            }
            configuration.PpsBaudrate = Baudrate.Default;
            // The calibrate-before-first-scan option defaults to true when the file has no value
            // for it.
            if (!configuration.CalibrateConpensatorBeforeFirstScan.HasValue)
            {
                configuration.CalibrateConpensatorBeforeFirstScan = true;
            }
            // Recomputed on every start: Dynamic compensation with the option true gives true,
            // while Unsupported or Off with the option true gives false.
            configuration.CompensatorCalibrationRequired =
                configuration.TiltCompensation == TiltCompensation.Dynamic &&
                configuration.CalibrateConpensatorBeforeFirstScan.Value;
            // Missing optional settings get defaults here, so ApplyConfiguration always receives a
            // PIN configuration from this path.
            if (configuration.PinCodeConfiguration == null)
            {
                configuration.PinCodeConfiguration = new PinCodeConfiguration();
            }
            if (!configuration.InvertWindowWhenUpsideDown.HasValue)
            {
                configuration.InvertWindowWhenUpsideDown = true;
            }
            return configuration;
        }

        /// <summary>
        /// A missing or unreadable file yields a default ScannerConfiguration. Read errors are
        /// traced and never thrown.
        /// </summary>
        internal ScannerConfiguration LoadConfiguration()
        {
            ScannerConfiguration configuration = null;
            if (File.Exists(configFileName))
            {
                try
                {
                    using (FileStream stream = File.Open(configFileName, FileMode.Open))
                    {
                        configuration = (ScannerConfiguration)_configurationSerializer.ReadObject(stream);
                    }
                }
                catch (Exception ex)
                {
                    TraceSource.TraceEvent(TraceEventType.Warning, 0, "Could not read Scanner Configuration at {0}", configFileName);
                    TraceSource.TraceEvent(TraceEventType.Error, 0, ex.Message);
                }
            }
            if (configuration == null)
            {
                configuration = new ScannerConfiguration();
            }
            TraceSource.TraceInformation("Loaded Config: {0}", configuration);
            return configuration;
        }

        /// <summary>
        /// FileMode.Create truncates any existing file. Write errors propagate to the caller of
        /// SetConfiguration.
        /// </summary>
        private void SaveConfiguration(ScannerConfiguration configuration)
        {
            if (configuration == null)
            {
                return;
            }
            using (FileStream stream = File.Open(configFileName, FileMode.Create))
            {
                _configurationSerializer.WriteObject(stream, configuration);
            }
            TraceSource.TraceInformation("Saved Config: {0}", configuration);
        }

        /// <summary>
        /// Same pattern as LoadConfiguration: a missing or unreadable file gives a default
        /// ScanParameter, and errors are only traced.
        /// </summary>
        internal Measurement.ScanParameter LoadScanParameters()
        {
            Measurement.ScanParameter scanParameters = null;
            if (File.Exists(_scanParametersConfigFileName))
            {
                try
                {
                    using (FileStream stream = File.Open(_scanParametersConfigFileName, FileMode.Open))
                    {
                        scanParameters = (Measurement.ScanParameter)_scanParameterSerializer.ReadObject(stream);
                    }
                }
                catch (Exception ex)
                {
                    TraceSource.TraceEvent(TraceEventType.Warning, 0, "Could not read Scan Parameters at {0}", _scanParametersConfigFileName);
                    TraceSource.TraceEvent(TraceEventType.Error, 0, ex.Message);
                }
            }
            if (null == scanParameters)
            {
                scanParameters = new Measurement.ScanParameter();
            }
            TraceSource.TraceInformation("Loaded Scan Parameters: {0}", scanParameters);
            return scanParameters;
        }

        /// <summary>
        /// A null value is ignored. Otherwise the file is overwritten, and write errors reach
        /// SetScanParameters' caller.
        /// </summary>
        private void SaveScanParameters(Measurement.ScanParameter scanParameters)
        {
            if (scanParameters == null)
            {
                return;
            }
            using (FileStream stream = File.Open(_scanParametersConfigFileName, FileMode.Create))
            {
                _scanParameterSerializer.WriteObject(stream, scanParameters);
            }
            TraceSource.TraceInformation("Saved Scan Parameters: {0}", scanParameters);
        }

        #endregion

        #region Directions and Setup

        /// <summary>
        /// Both calls pass straight through to the sensor control.
        /// </summary>
        internal string GetExtCamSerial()
        {
            return _sensorControl.GetExtCamSerial();
        }

        internal string GetExtCamName()
        {
            return _sensorControl.GetExtCamName();
        }

        /// <summary>
        /// Returns null instead of throwing when the sensor is not Ready or any step fails. The
        /// sensor direction is converted into the current setup's frame.
        /// </summary>
        public Tuple<Direction, Face> GetCurrentLaserDirection()
        {
            try
            {
                if (_sensorControl.State != SensorControlState.Ready)
                {
                    return null;
                }
                Face face;
                SensorDirection sensorDirection = _sensorControl.GetLaserDirection(out face);
                Direction direction = _setup.Transform(sensorDirection);
                return Tuple.Create(direction, face);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same pattern as GetCurrentLaserDirection, but it reads the camera axis rather than the
        /// laser.
        /// </summary>
        public Tuple<Direction, Face> GetCurrentCameraDirection()
        {
            try
            {
                if (_sensorControl.State != SensorControlState.Ready)
                {
                    return null;
                }
                Face face;
                SensorDirection sensorDirection = _sensorControl.GetCameraDirection(out face);
                Direction direction = _setup.Transform(sensorDirection);
                return Tuple.Create(direction, face);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns 0 when the sensor is not Ready or any step fails. Otherwise it returns the
        /// setup-frame azimuth of the laser after ConvertToSignedRadian.
        /// </summary>
        public double GetCurrentAz()
        {
            try
            {
                if (_sensorControl.State != SensorControlState.Ready)
                {
                    return 0;
                }
                Face face;
                SensorDirection sensorDirection = _sensorControl.GetLaserDirection(out face);
                Direction direction = _setup.Transform(sensorDirection);
                double az = direction.Az;
                az = Mathematics.AngleHelper.ConvertToSignedRadian(az);
                return az;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Reuses the weakly held buffer if it survived, otherwise allocates and re-registers a new
        /// one. The stream starts with the buffer's full 3 MiB length, so without a preview
        /// observer the length is cut to zero and callers read an empty stream.
        /// </summary>
        public Stream GetScanProfileSnapshot()
        {
            var buffer = _weakRefToScanProfileShot.Target as byte[];
            if (buffer == null)
            {
                buffer = new byte[1024 * 1024 * 3];
                _weakRefToScanProfileShot = new WeakReference(buffer, false);
            }
            var stream = new MemoryStream(buffer);
            if (ScanProfilePreviewLineObserver != null)
            {
                ScanProfilePreviewLineObserver.GetPreview(stream);
            }
            else
            {
                stream.SetLength(0);
            }
            return stream;
        }

        public Setup GetCurrentSetup()
        {
            return _setup;
        }

        /// <summary>
        /// A null setup throws NullReferenceException in the trace call, before _setup is changed.
        /// </summary>
        public void SetCurrentSetup(Setup setup)
        {
            TraceSource.TraceInformation("Change CurrentSetup to {0} ({1} - Station {2} - Orientation {3:0.00})",
                setup.Name, setup.Method, setup.StationPoint.Name, setup.Orientation);
            _setup = setup;
        }

        #endregion

        #region Estimation

        /// <summary>
        /// Returns null when validation fails, when scanning or imaging runs and
        /// estimateDuringRunning is false, or for an activity type with no estimator. Range scans
        /// ask the sensor for scan parameters. Internal camera scans use table-based image times,
        /// and external camera scans use a fixed time per position.
        /// </summary>
        public TimeSpan? GetEstimatedTime(Activity activity, bool estimateDuringRunning = false)
        {
            ValidationStatus validationStatus = _scanParameterValidator.ValidateActivity(activity);
            if (!validationStatus.HasFlag(ValidationStatus.Valid))
            {
                TraceSource.TraceInformation("ScanParameters Validation Failed: Code {0}", validationStatus.ToString());
                return null;
            }
            if (!estimateDuringRunning)
            {
                if (_activityState.CheckFlag(ScanControlState.Scanning) ||
                    _activityState.CheckFlag(ScanControlState.Imaging))
                {
                    return null;
                }
            }
            if (TraceSource.Switch.ShouldTrace(TraceEventType.Verbose))
            {
                TraceSource.TraceEvent(TraceEventType.Verbose, 0, "Estimating Activity duration");
                activity.Accept(new ActivityLoggerVisitor(TraceSource, TraceEventType.Verbose,
                    ActivityLoggerVisitor.Mode.LogActivityName | ActivityLoggerVisitor.Mode.LogActivityParameters));
            }

            var rangeScan = activity as RangeScan;
            var imageScan = activity as ImageScan;
            var imageScanExtCam = activity as ImageScanExtCam;
            // Range scans are estimated only while the sensor is Ready or Rotating. In any other
            // state they fall through to the final null.
            if (rangeScan != null &&
                (_sensorControl.State == SensorControlState.Ready || _sensorControl.State == SensorControlState.Rotating))
            {
                if (rangeScan.Distance < 0)
                {
                    return null;
                }
                ScanParameter scanParameter = GetRangeScanParameter(rangeScan);
                if (scanParameter == null)
                {
                    TraceSource.TraceEvent(TraceEventType.Verbose, 0, "Failed to determine estimated time");
                    return null;
                }
                // A double scan over the full field of view counts twice the single estimate, so 3
                // minutes becomes 6. Other double scans keep the single estimate.
                return rangeScan.DoubleScan && rangeScan.FieldOfViewType == FieldOfViewType.Full
                    ? TimeSpan.FromTicks(scanParameter.EstimatedTime.Ticks * 2)
                    : scanParameter.EstimatedTime;
            }
            else if (imageScan != null)
            {
                try
                {
                    // The window is converted to sensor coordinates, and the kin module decides
                    // how many image positions it needs.
                    SensorWindow sensorWindow = _setup.Transform(imageScan.Window);
                    ImagePosition[] positions = _pointKinModule.GetImagePositions(sensorWindow);
                    double imageTime = GetImageTime(imageScan);
                    if (imageScan.ImagingMode == ImagingMode.HDR)
                    {
                        imageTime *= 1.4;
                    }
                    // Worked example: 960 lines at 50 ms manual exposure gives 218 + (247 - 218) *
                    // 50 / 100 = 232.5, and HDR would make it 325.5. Dividing 232.5 by 260 gives
                    // about 0.894 s per image, so 40 positions give about 35.8 s.
                    double secondsPerImage = imageTime / 260;
                    double seconds = positions.Length * secondsPerImage;
                    return TimeSpan.FromSeconds(seconds);
                }
                catch (KinModuleException ex)
                {
                    TraceSource.TraceException("Kin module exception", ex);
                }
                catch (Exception ex)
                {
                    TraceSource.TraceException(ex);
                }
            }
            else if (imageScanExtCam != null)
            {
                try
                {
                    SensorWindow sensorWindow = _setup.Transform(imageScanExtCam.Window);
                    ImagingExtCamParameter extCamParameter =
                        _sensorControl.GetImagingExtCamParameter(sensorWindow, imageScanExtCam.IntegrationTime);
                    // Each position costs 2 s of positioning plus the exposure, and a zero
                    // exposure counts as 1 s. So 8 positions at 0.5 s take 8 * 0.5 + 8 * 2 = 20 s.
                    int imageCount = extCamParameter.Positions.Count();
                    TimeSpan positioningTime = TimeSpan.FromSeconds(2);
                    TimeSpan exposure = TimeSpan.Zero == extCamParameter.Exposure
                        ? TimeSpan.FromSeconds(1)
                        : extCamParameter.Exposure;
                    double exposureSeconds = exposure.TotalSeconds * imageCount;
                    double positioningSeconds = positioningTime.TotalSeconds * imageCount;
                    return TimeSpan.FromSeconds(exposureSeconds + positioningSeconds);
                }
                catch (Exception ex)
                {
                    TraceSource.TraceException(ex);
                }
            }

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "No estimation is possible for this activity type");
            return null;
        }

        /// <summary>
        /// An unknown picture height falls back to the 640 tables. Auto exposure reads the fixed
        /// auto table, and manual exposure interpolates on the exposure in whole milliseconds.
        /// </summary>
        private static double GetImageTime(ImageScan imageScan)
        {
            int pictureHeight = 640;
            if (ExtLifeImageTimeoutDictionary.ContainsKey(imageScan.PictureHeight))
            {
                pictureHeight = imageScan.PictureHeight;
            }
            int exposureTime = (int)imageScan.ExposureTime.TotalMilliseconds;
            if (imageScan.AutoExposure)
            {
                return ExtLifeImageTimeoutDictionary[pictureHeight];
            }
            return InterpolateImageTime(pictureHeight, exposureTime);
        }

        /// <summary>
        /// Piecewise linear in exposure: 0 to 100 ms runs from the Fixed to the Manual value, and
        /// above 100 ms runs from Manual toward Auto over 200 ms. At 960 lines and 200 ms: 247 +
        /// (298 - 247) * (200 - 100) / 200 = 272.5. Above 300 ms the line keeps rising beyond the
        /// Auto value.
        /// </summary>
        private static double InterpolateImageTime(int pictureHeight, int exposureTime)
        {
            double upper, lower, offset, range;
            if (exposureTime <= 100)
            {
                upper = ExtManualImageTimeoutDictionary[pictureHeight];
                lower = ExtFixedImageTimeoutDictionary[pictureHeight];
                offset = 0;
                range = 100;
            }
            else
            {
                upper = ExtAutoImageTimeoutDictionary[pictureHeight];
                lower = ExtManualImageTimeoutDictionary[pictureHeight];
                offset = 100;
                range = 200;
            }
            return lower + (upper - lower) * (exposureTime - offset) / range;
        }

        #endregion

        #region Activity Groups

        /// <summary>
        /// A null address gives no connection and therefore no control store, so the group runs
        /// without storing setup or group.
        /// </summary>
        public Guid DoActivityGroup(ActivityGroup activityGroup, string scanStoreAddress)
        {
            // The two port numbers are fixed here for every remote store reached through this
            // overload.
            ScanStoreConnection connection = scanStoreAddress != null
                ? new ScanStoreConnection(scanStoreAddress, 10000, 10001)
                : null;
            return ExecuteActivityGroup(activityGroup, connection);
        }

        public Guid ExecuteActivityGroup(ActivityGroup activityGroup, ScanStoreConnection scanStoreConnection)
        {
            IControlScanStore controlScanStore = GetControlScanStore(scanStoreConnection);
            return DoActivityGroup(activityGroup, controlScanStore, null);
        }

        /// <summary>
        /// Validates, reserves the executing flag and starts the group on its own task. It returns
        /// the execution id at once, without waiting for the run. A null group, an empty group or a
        /// missing setup is rejected with Guid.Empty before anything is reserved.
        /// </summary>
        public Guid DoActivityGroup(ActivityGroup activityGroup, IControlScanStore controlScanStore, Action callback = null)
        {
            if (activityGroup == null)
            {
                TraceSource.TraceEvent(TraceEventType.Warning, 0, "Rejecting request as no activity group specified");
                return Guid.Empty;
            }
            if (activityGroup.Members.Count == 0)
            {
                TraceSource.TraceEvent(TraceEventType.Warning, 0, "Rejecting request as empty activity group specified");
                return Guid.Empty;
            }

            // The setup reference is taken once here, so a SetCurrentSetup during the run does not
            // change the setup the group uses.
            Setup setup = _setup;
            if (setup == null || setup.Id == Guid.Empty)
            {
                TraceSource.TraceEvent(TraceEventType.Warning, 0, "Rejecting request as there îs no active setup");
                return Guid.Empty;
            }

            // The laser direction is saved so a failed run can move the laser back after homing.
            Face face;
            SensorDirection direction = _sensorControl.GetLaserDirection(out face);

            // Blocks the calling thread, polling every 100 ms, until the running group clears its
            // flag. Only then is the flag taken for this group.
            if (_activityState.CheckFlag(ScanControlState.ExecutingActivityGroup))
            {
                TraceSource.TraceEvent(TraceEventType.Warning, 0, "Must wait for ScanControl to be idle");
                while (_activityState.CheckFlag(ScanControlState.ExecutingActivityGroup))
                {
                    Thread.Sleep(TimeSpan.FromMilliseconds(100));
                }
                TraceSource.TraceEvent(TraceEventType.Information, 0, "ScanControl is idle");
            }
            _activityState.Set(ScanControlState.ExecutingActivityGroup, true);

            // Reusing the group's LastExecutionContextId marks the run as a redo when a context
            // with that id is still queued. A new id is made otherwise.
            Guid executionId = activityGroup.LastExecutionContextId;
            if (executionId == Guid.Empty)
            {
                executionId = Guid.NewGuid();
            }

            TraceSource.TraceEvent(TraceEventType.Information, 0, "Received activity group contains the following activities:");
            var loggerVisitor = new ActivityLoggerVisitor(TraceSource, TraceEventType.Information,
                ActivityLoggerVisitor.Mode.LogActivityName);
            foreach (ActivityGroupMember member in activityGroup.Members)
            {
                member.Activity.Accept(loggerVisitor);
            }

            // a group runs for as long as its activities: on a thread of its own, as the pool's workers may all be held
            // (Mono's WCF accept and receive loops) while clients poll, which keeps the pool from growing
            var task = new Task(() =>
            {
                try
                {
                    try
                    {
                        // The thread is named once, on the first run that finds it unnamed, so it
                        // can be identified in traces.
                        if (Thread.CurrentThread.Name == null)
                        {
                            Thread.CurrentThread.Name = "executeActivityGroup: " + DateTime.Now;
                        }
                        ExecuteActivityGroupInternal(setup, activityGroup, controlScanStore, executionId);
                    }
                    catch (Exception ex)
                    {
                        TraceSource.TraceException("Execute Activity Group failed.", ex);
                        _sensorControl.MoveToHomePosition();
                        _sensorControl.MoveLaser(direction, face, MoveModes.Restore);
                    }
                }
                finally
                {
                    TraceSource.TraceEvent(TraceEventType.Information, 0, "Moving back to original position after activity.");
                    _sensorControl.MoveToHomePosition();
                }
            }, TaskCreationOptions.LongRunning);
            // ContinueWith without options runs the callback after the task ends in any state,
            // including a fault.
            if (callback != null)
            {
                task.ContinueWith(t => callback());
            }
            task.ContinueWith(LogActivityGroupTaskFault, TaskContinuationOptions.OnlyOnFaulted);
            task.Start();
            return executionId;
        }

        /// <summary>
        /// Returns the latest context's own result dictionary, not a copy, or null before any group
        /// has finished.
        /// </summary>
        public Dictionary<Guid, Result> GetLastResults()
        {
            ExecutionContext context = _executionContexts.LastOrDefault();
            if (context == null)
            {
                return null;
            }
            return context.CurrentResults;
        }

        /// <summary>
        /// Reports the first RangeScanResult of the latest run, together with the first URI of that
        /// run's control store. It returns null when there is none.
        /// </summary>
        public ResultInfo GetLastScanResultInfo()
        {
            ExecutionContext context = _executionContexts.LastOrDefault();
            if (context == null)
            {
                return null;
            }
            foreach (Result result in context.CurrentResults.Values)
            {
                var rangeScanResult = result as RangeScanResult;
                if (rangeScanResult != null)
                {
                    return new ResultInfo(result.Id, result.ProjectId, result.SetupId,
                        context.ControlScanStore.GetUri()[0]);
                }
            }
            return null;
        }

        /// <summary>
        /// Group ids of the queued contexts, oldest first and at most five. The Select is deferred,
        /// so the queue is read when the caller enumerates.
        /// </summary>
        public IEnumerable<Guid> GetLastFinishedActivityGroup()
        {
            return _executionContexts.Select(GetActivityGroupId);
        }

        /// <summary>
        /// Has no effect before the first run. After a run it signals that run's source, even when
        /// the run has already finished.
        /// </summary>
        public void Cancel()
        {
            if (_cancellationTokenSource == null)
            {
                return;
            }
            _cancellationTokenSource.Cancel();
        }

        public void Suspend()
        {
            if (_cancellationTokenSource == null)
            {
                return;
            }
            _cancellationTokenSource.Suspend();
        }

        public void Resume()
        {
            if (_cancellationTokenSource == null)
            {
                return;
            }
            _cancellationTokenSource.Resume();
        }

        private void ExecuteActivityGroupInternal(Setup setup, ActivityGroup activityGroup,
            IControlScanStore controlScanStore, Guid executionId)
        {
            DebugHelper.PrintMemInfo(false);
            // Setting the request time to MinValue makes the capture loop reach its timeout on its
            // next pass. The wait then lets the camera leave live mode before the group uses it.
            if (_liveImageTask != null)
            {
                lastLiveImageRequest = DateTime.MinValue;
                // waits without throwing: a fault of the live images is logged, and GetLiveImage reports it
                Task.WaitAny(_liveImageTask);
            }

            DateTime start = DateTime.Now;
            // Redo is decided by the execution id: the most recent queued context with that id
            // supplies the previous results.
            bool redo = _executionContexts.Any(c => c.Id == executionId);
            Dictionary<Guid, Result> previousResults = null;
            if (redo)
            {
                ExecutionContext previousContext = _executionContexts.Last(c => c.Id == executionId);
                previousResults = previousContext.CurrentResults;
                // With five contexts for this id queued, the oldest queued context is dropped now.
                // Together with the trim after enqueue, this keeps the queue at five.
                if (_executionContexts.Count(c => c.Id == executionId) == 5)
                {
                    _executionContexts.Dequeue();
                }
            }
            // A previous context without a result dictionary cannot supply results, so the run
            // proceeds as a normal run.
            if (redo && previousResults == null)
            {
                redo = false;
            }

            if (redo)
            {
                TraceBlock.Start("Redo Activity Group '{0}'", activityGroup.Name);
            }
            else
            {
                TraceBlock.Start("Start Activity Group '{0}'", activityGroup.Name);
            }

            // Progress, the token source and the context are all reset per run. The context shares
            // the activity state, configuration and progress objects with this controller.
            CurrentProgress.ResetTaskGroupProgress(activityGroup);
            _cancellationTokenSource = new CancellationTokenEx();
            ICancellationTokenEx token = _cancellationTokenSource.Token;
            var context = new ExecutionContext(executionId, activityGroup, setup, controlScanStore, token,
                _activityState, CurrentConfiguration, CurrentProgress);

            TraceSource.TraceInformation("Current Station: {0} {1}/{2}/{3}", setup.StationPoint.Name,
                setup.StationPoint.Easting, setup.StationPoint.Northing, setup.StationPoint.Height);
            TraceSource.TraceInformation("Current Setup:   {0} {1}/{2}/{3}", setup.Name, setup.Orientation,
                setup.Omega, setup.Phi);
            TraceSource.TraceInformation("Compensator:     {0}", CurrentConfiguration.TiltCompensation);

            try
            {
                try
                {
                    if (controlScanStore != null)
                    {
                        // Setup and group are stored before execution with the cube map flag
                        // false. The finally block stores them again with the real flag.
                        controlScanStore.InsertOrUpdate(setup, activityGroup, false);
                    }

                    context.ActivitiesToExecute = new List<ActivityGroupMember>();
                    for (int index = 0; index < activityGroup.Members.Count; index++)
                    {
                        ActivityGroupMember member = activityGroup.Members[index];
                        if (member.Activity == null)
                        {
                            throw new ArgumentNullException();
                        }
                        // On redo a member is skipped only when its Redo flag is off and the
                        // previous run has a result for its activity id. Skipped members copy that
                        // result into the new context. With results for the first two of three
                        // members and Redo set on the second, the second and third run.
                        bool skip = redo && !member.Redo && previousResults.ContainsKey(member.Activity.Id);
                        if (!skip)
                        {
                            context.ActivitiesToExecute.Add(member);
                        }
                        else
                        {
                            TraceSource.TraceInformation("Skipping {0} - {1} (Redo Flag not set)",
                                member.Activity.GetType().Name, member.Name);
                            Result previousResult = previousResults[member.Activity.Id];
                            context.CurrentResults[member.Activity.Id] = previousResult;
                        }
                    }

                    // Estimates are collected in milliseconds while the group is marked as
                    // running, which is why estimateDuringRunning is true. Activities without an
                    // estimate are left out.
                    var estimatedTimes = new Dictionary<Guid, int>();
                    foreach (ActivityGroupMember member in context.ActivitiesToExecute)
                    {
                        TimeSpan? estimatedTime = GetEstimatedTime(member.Activity, true);
                        if (estimatedTime.HasValue)
                        {
                            estimatedTimes.Add(member.Activity.Id, (int)estimatedTime.Value.TotalMilliseconds);
                        }
                    }
                    CurrentProgress.SetEstimatedActivityTimes(estimatedTimes);

                    // An Error or Cancelled result stops the group, except after a CaATargetScan,
                    // where the loop continues with the next member. The finished activity's
                    // estimate is removed either way.
                    foreach (ActivityGroupMember member in context.ActivitiesToExecute)
                    {
                        ResultState resultState = ExecuteActivity(member, context);
                        if (resultState == ResultState.Error || resultState == ResultState.Cancelled)
                        {
                            if (!(member.Activity is CaATargetScan))
                            {
                                TraceSource.TraceEvent(TraceEventType.Critical, 0, "ActivityGroup aborted");
                                break;
                            }
                        }
                        CurrentProgress.EstimatedActivityTimes.Remove(member.Activity.Id);
                    }
                }
                catch (Exception ex)
                {
                    TraceSource.TraceException(ex);
                    // Any exception during the run is recorded as an error result keyed by the
                    // group id, so GetLastResults shows it next to the per-activity results.
                    var errorResult = new Result(Guid.Empty, context.Id, context.Setup.ProjectId, context.Setup.Id,
                        Guid.Empty, DateTime.Now, "");
                    errorResult.Error = ex.Message;
                    errorResult.State = ResultState.Error;
                    context.CurrentResults.Add(activityGroup.Id, errorResult);
                }
            }
            finally
            {
                if (controlScanStore != null)
                {
                    // The group counts as containing a cube map when any executed member is a
                    // RangeScan with CubeMap set.
                    bool containsCubeMap = context.ActivitiesToExecute
                        .Select(GetActivity)
                        .OfType<RangeScan>()
                        .Any(IsCubeMap);
                    controlScanStore.InsertOrUpdate(setup, activityGroup, containsCubeMap);
                }

                TimeSpan duration = DateTime.Now - start;
                TraceSource.TraceInformation("Activity Group Duration: {0} {1}", duration, activityGroup.GetType().Name);
                TraceBlock.End();

                // The queue is trimmed to the five newest contexts after each run.
                _executionContexts.Enqueue(context);
                if (_executionContexts.Count > 5)
                {
                    _executionContexts.Dequeue();
                }

                // Homing and the flag reset each get their own try, so a homing failure does not
                // leave the group flag set.
                try
                {
                    _sensorControl.MoveToHomePosition();
                }
                catch (Exception ex)
                {
                    TraceSource.TraceException(ex);
                }

                try
                {
                    // Clearing ExecutingActivityGroup lets any DoActivityGroup caller waiting for
                    // idle proceed. The notification tells clients that the group ended, whatever
                    // its outcome.
                    CurrentProgress.ResetTaskGroupProgress(null);
                    _activityState.Clear(ScanControlState.ExecutingActivityGroup);
                    _activityState.Clear(ScanControlState.ActivityFlags);
                    OnNotification(new Notification(NotificationCode.ActivityGroupFinished,
                        NotificationCategory.Activity, NotificationSeverity.Information));
                }
                catch (Exception ex)
                {
                    TraceSource.TraceException(ex);
                }
            }
        }

        /// <summary>
        /// Runs one member with retries. Cancelled returns at once without retrying, and Success
        /// returns at once. After all attempts fail, the result is Success if the member does not
        /// abort the group on error, and Error otherwise.
        /// </summary>
        private ResultState ExecuteActivity(ActivityGroupMember member, ExecutionContext context)
        {
            if (member.Activity == null)
            {
                throw new ArgumentNullException();
            }
            Activity activity = member.Activity;
            // The previous activity's preview is dropped, so GetLivePreview returns an empty
            // preview until this activity's executor sets a new one.
            _liveWysiwyg = null;

            using (new TraceBlock("{0} {1} - {2}", member.Redo ? "Redo" : "Do", activity.GetType().Name, member.Name))
            {
                // The do-while runs RetriesOnError + 1 attempts, so a value of 2 allows up to
                // three runs.
                int retries = member.RetriesOnError;
                activity.Accept(new ActivityLoggerVisitor(TraceSource, TraceEventType.Information,
                    ActivityLoggerVisitor.Mode.LogActivityParameters));
                do
                {
                    // A new executor is created for each attempt, so no executor state carries
                    // over from a failed attempt.
                    IExecutor executor = ExecutorFactory.Create(this, activity, context);
                    if (executor == null)
                    {
                        throw new NotSupportedException();
                    }
                    ResultState resultState = executor.Execute();
                    if (resultState == ResultState.Cancelled)
                    {
                        return ResultState.Cancelled;
                    }
                    if (resultState == ResultState.Success)
                    {
                        return ResultState.Success;
                    }
                } while (retries-- > 0);
            }

            if (!member.AbortGroupOnError)
            {
                return ResultState.Success;
            }
            return ResultState.Error;
        }

        #endregion

        #region Movement

        /// <summary>
        /// Converts the image center into the sensor frame, lets the kin module map the pixel, and
        /// converts the result back to the setup frame. A null center returns null.
        /// </summary>
        public Direction PixelToCameraDirection(Direction imageCenter, Face imageFace, double imageRotation,
            double imageZoom, double x, double y)
        {
            if (imageCenter == null)
            {
                return null;
            }
            SensorDirection sensorCenter = _setup.Transform(imageCenter);
            SensorDirection sensorDirection = _pointKinModule.PixelToCameraDirection(sensorCenter, imageFace,
                imageRotation, imageZoom, x, y);
            return _setup.Transform(sensorDirection);
        }

        public Direction PixelToLaserDirection(Direction imageCenter, Face imageFace, double imageRotation,
            double imageZoom, double x, double y)
        {
            if (imageCenter == null)
            {
                return null;
            }
            SensorDirection sensorCenter = _setup.Transform(imageCenter);
            SensorDirection sensorDirection = _pointKinModule.PixelToLaserDirection(sensorCenter, imageFace,
                imageRotation, imageZoom, x, y);
            return _setup.Transform(sensorDirection);
        }

        /// <summary>
        /// Unlike the two methods above, this one has no null check for its directions.
        /// </summary>
        public void LaserDirectionToPixel(Direction laserDirection, Direction imageCenter, Face imageFace,
            double imageRotation, double imageZoom, out double x, out double y)
        {
            SensorDirection sensorCenter = _setup.Transform(imageCenter);
            SensorDirection sensorLaserDirection = _setup.Transform(laserDirection);
            _pointKinModule.LaserDirectionToPixel(sensorLaserDirection, sensorCenter, imageFace, imageRotation,
                imageZoom, out x, out y);
        }

        public void MoveToHome()
        {
            _sensorControl.MoveToHomePosition();
        }

        /// <summary>
        /// Blocks the caller, polling every 20 ms, until the sensor stops being in the Moving
        /// state.
        /// </summary>
        public void MoveCamera(Direction direction, Face face)
        {
            if (direction == null)
            {
                return;
            }
            SensorDirection sensorDirection = _setup.Transform(direction);
            _sensorControl.MoveCamera(sensorDirection, face, MoveModes.Normal);
            while (_sensorControl.State == SensorControlState.Moving)
            {
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Starts a precise laser move and returns without waiting for it to finish.
        /// </summary>
        public void MoveLaser(Direction direction, Face face)
        {
            if (direction == null)
            {
                return;
            }
            SensorDirection sensorDirection = _setup.Transform(direction);
            _sensorControl.MoveLaser(sensorDirection, face, MoveModes.Precise);
        }

        /// <summary>
        /// Moves only in elevation; the azimuth of 0 is passed with the ElevationOnly mode.
        /// </summary>
        public void MoveCamera(double newEl, Face face)
        {
            var sensorDirection = new SensorDirection(0, newEl);
            _sensorControl.MoveCamera(sensorDirection, face, MoveModes.ElevationOnly);
        }

        public void Rotate(double azVelocity, double elVelocity)
        {
            _sensorControl.Rotate(azVelocity, elVelocity);
        }

        public void StopRotate()
        {
            _sensorControl.StopRotate();
        }

        /// <summary>
        /// The angles are raw sensor coordinates, without the setup transform, and the move always
        /// uses Face1.
        /// </summary>
        public void Positioning(double az, double el)
        {
            _sensorControl.MoveLaser(new SensorDirection(az, el), Face.Face1, MoveModes.Normal);
        }

        public void DoHoming()
        {
            _sensorControl.MoveToHomePosition();
        }

        #endregion

        #region Live Image

        /// <summary>
        /// Returns null while a group executes, and also when no new frame has been captured since
        /// the last call. Each call records the request and restarts the capture task if it has
        /// ended.
        /// </summary>
        public LiveImage GetLiveImage(long timeStamp, int exposureTime, int zoom, ImageWhiteBalance whiteBalance)
        {
            if (_activityState.CheckFlag(ScanControlState.ExecutingActivityGroup))
            {
                return null;
            }

            lock (_liveImageReadWriteLock)
            {
                _requestZoom = zoom;
                _requestExposureTime = exposureTime;
                _requestWhiteBalance = whiteBalance;
                lastLiveImageRequest = DateTime.Now;
            }

            // A faulted capture task's exception is thrown to one caller only. The next call
            // starts a new task, because IsFaulted counts as ended.
            if (_throwLiveImageTaskException && _liveImageTask != null && _liveImageTask.IsFaulted &&
                _liveImageTask.Exception != null)
            {
                _throwLiveImageTaskException = false;
                throw _liveImageTask.Exception;
            }

            if (_liveImageTask == null ||
                (_liveImageTask.IsCompleted || _liveImageTask.IsCanceled || _liveImageTask.IsFaulted))
            {
                _liveImageTask = new Task(CaptureLiveImages, TaskCreationOptions.LongRunning);
                _liveImageTask.ContinueWith(LogLiveImageTaskFault, TaskContinuationOptions.OnlyOnFaulted);
                _throwLiveImageTaskException = true;
                _liveImageTask.Start();
            }

            // Images from the previous call are recycled first. The newest frame then moves from
            // reading to delivered and is returned.
            lock (_liveImageReadWriteLock)
            {
                if (_liveImagesDelivered.Count != 0)
                {
                    foreach (LiveImage delivered in _liveImagesDelivered)
                    {
                        _liveImagesWriting.Enqueue(delivered);
                    }
                    _liveImagesDelivered.Clear();
                }
                if (_liveImagesReading.Count == 0)
                {
                    return null;
                }
                LiveImage liveImage = _liveImagesReading.Dequeue();
                _liveImagesDelivered.Enqueue(liveImage);
                return liveImage;
            }
        }

        /// <summary>
        /// Captures live images with the highest possible rate. 
        /// </summary>
        private void CaptureLiveImages()
        {
            // Loops until three seconds pass without a GetLiveImage request, then leaves live
            // mode. Each pass fills one container with the current request and camera direction.
            ImageGrabber.PrepareLiveImageMode();
            TraceSource.TraceEvent(TraceEventType.Information, 0, "Starting live image capture.");

            var timeout = TimeSpan.FromSeconds(3);
            while (true)
            {
                LiveImage actLiveImage;
                lock (_liveImageReadWriteLock)
                {
                    // The timeout check and the copy of the request settings share one lock with
                    // GetLiveImage, so a frame never mixes settings from two requests.
                    if (DateTime.Now - lastLiveImageRequest > timeout)
                    {
                        TraceSource.TraceEvent(TraceEventType.Information, 0,
                            "Closed live image capture -> timeout reached");
                        break;
                    }
                    // A new container is created only when no recycled one is free.
                    actLiveImage = _liveImagesWriting.Count == 0
                        ? ImageGrabber.CreateLiveImageContainer()
                        : _liveImagesWriting.Dequeue();

                    actLiveImage.Zoom = _requestZoom;
                    actLiveImage.ExposureTime = _requestExposureTime;
                    actLiveImage.WhiteBalance = _requestWhiteBalance;
                }

                // get the current beam direction and face ...
                Face face;
                // The direction is read outside the lock and before the capture, so the center
                // describes the pose at the start of the exposure.
                SensorDirection sDir = _sensorControl.GetCameraDirection(out face);
                actLiveImage.Center = _setup.Transform(sDir);
                actLiveImage.Face = face;

                // Set the timestamp of the direction and face of the live image
                actLiveImage.TimeStamp = _timeBase.GetTimeStamp();

                // Take care that the zoom is always in the valid range.
                if (actLiveImage.Zoom > 16) actLiveImage.Zoom = 16;
                // Together with the line above, a requested zoom of 20 is stored as 16 and 0 as 1.
                if (actLiveImage.Zoom < 1) actLiveImage.Zoom = 1;

                // Get the live image from the camera
                ImageGrabber.CaptureLiveImage(actLiveImage);

                // move the 'new img' into the readable queue.
                lock (_liveImageReadWriteLock)
                {
                    // Unread older frames return to the writing queue, so the reading queue keeps
                    // only the newest frame.
                    if (_liveImagesReading.Count != 0)
                    {
                        foreach (LiveImage wtmp in _liveImagesReading)
                        {
                            _liveImagesWriting.Enqueue(wtmp);
                        }
                        _liveImagesReading.Clear();
                    }
                    _liveImagesReading.Enqueue(actLiveImage);
                }
            }

            ImageGrabber.CancelLiveImageMode();
            TraceSource.TraceEvent(TraceEventType.Information, 0, "Live image capture finished.");
        }

        #endregion

        #region Uploads and Licensing

        /// <summary>
        /// Only .fw files are handled: they are read from the root of drive G and passed to
        /// UploadFirmwareFile. Other extensions are ignored without error.
        /// </summary>
        public void UploadFileFromUSBStick(string filename)
        {
            string extension = Path.GetExtension(filename);
            if (".fw" == extension)
            {
                string path = "G:\\" + filename;
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    var uploadObject = new UploadFirmwareObject();
                    uploadObject.FileName = filename;
                    uploadObject.Length = stream.Length;
                    uploadObject.FileByteStream = stream;
                    UploadFirmwareFile(uploadObject);
                }
            }
        }

        /// <summary>
        /// Files without the .fw extension are ignored. Others go to the user firmware folder.
        /// </summary>
        public void UploadFirmwareFile(UploadFirmwareObject obj)
        {
            if (Path.GetExtension(obj.FileName) != ".fw")
            {
                return;
            }
            StoreUploadedFile(obj, ScannerEnvironment.Instance.UserFirmwareFolder);
        }

        /// <summary>
        /// Only .aes files are accepted, and they are stored in the user config folder.
        /// </summary>
        public void UploadCnAReportFile(UploadFirmwareObject obj)
        {
            if (Path.GetExtension(obj.FileName) != ".aes")
            {
                return;
            }
            StoreUploadedFile(obj, ScannerEnvironment.Instance.UserConfigFolder);
        }

        /// <summary>
        /// Creates the folder if needed, replaces any existing file of the same name and copies the
        /// upload stream in 2048-byte chunks until Read returns 0.
        /// </summary>
        private static void StoreUploadedFile(UploadFirmwareObject uploadObject, string folder)
        {
            if (uploadObject == null)
            {
                throw new ArgumentNullException("uploadObject");
            }
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            // GetFileName drops any directory part, so "sub\\pkg.fw" is stored as "pkg.fw"
            // directly in the folder.
            string filePath = Path.Combine(folder, Path.GetFileName(uploadObject.FileName));
            // When the old file cannot be deleted because of an IOException, the upload is dropped
            // without error.
            if (!TryDeleteFile(filePath))
            {
                return;
            }
            var buffer = new byte[2048];
            using (var fileStream = new FileStream(filePath, FileMode.CreateNew, FileAccess.Write))
            {
                while (true)
                {
                    int bytesRead = uploadObject.FileByteStream.Read(buffer, 0, 2048);
                    if (bytesRead == 0)
                    {
                        break;
                    }
                    fileStream.Write(buffer, 0, bytesRead);
                }
            }
        }

        private static bool TryDeleteFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                try
                {
                    File.Delete(filePath);
                }
                catch (IOException)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only the file name is used, resolved inside the user firmware folder.
        /// </summary>
        public bool UpdateScanner(string firmwareFileName)
        {
            string firmwarePath = Path.Combine(ScannerEnvironment.Instance.UserFirmwareFolder,
                Path.GetFileName(firmwareFileName));
            return _licenseManager.UpdateScanner(firmwarePath);
        }

        /// <summary>
        /// A package that fails the check is deleted from the firmware folder. The check result is
        /// returned either way.
        /// </summary>
        public Tuple<bool, Version> CheckFirmwarePackage(string firmwareFileName)
        {
            string fileName = Path.GetFileName(firmwareFileName);
            string firmwarePath = Path.Combine(ScannerEnvironment.Instance.UserFirmwareFolder, fileName);
            Tuple<bool, Version> result = _licenseManager.CheckFirmwarePackage(firmwarePath);
            if (!result.Item1 && File.Exists(firmwarePath))
            {
                File.Delete(firmwarePath);
            }
            return result;
        }

        public bool ValidateLicenseKey(string key)
        {
            return _licenseManager.ValidateLicenseKey(key);
        }

        public void SetLicenseKey(string key)
        {
            _licenseManager.SetLicenseKey(key);
        }

        public void DeleteOptions()
        {
            _licenseManager.ClearAllApplicationKeys();
        }

        #endregion

        #region Touch Panel

        /// <summary>
        /// Without a touch panel, this returns null and the two methods below do nothing.
        /// </summary>
        public TouchPoint[] GetTouchPoints()
        {
            if (_touchPanel != null)
            {
                return _touchPanel.GetTouchPoints();
            }
            return null;
        }

        public void CalibrateTouch()
        {
            if (_touchPanel != null)
            {
                _touchPanel.Calibrate();
            }
        }

        public void ConfirmTouchCalibration()
        {
            if (_touchPanel != null)
            {
                _touchPanel.ConfirmTouchCalibration();
            }
        }

        #endregion

        #region Check and Adjust

        /// <summary>
        /// Returns nine parameters: seven from the kin module's correction parameters and the two
        /// tilt sensor fine indices.
        /// </summary>
        public List<CaAKinematicParameter> GetCheckAndAdjustParameters()
        {
            KinParams kinParams = _pointKinModule.CorrectionParameters;
            double tiltFineIndexL, tiltFineIndexT;
            _sensorControl.GetTiltSensorFineIndices(out tiltFineIndexL, out tiltFineIndexT);

            var parameters = new List<CaAKinematicParameter>();
            parameters.Add(new CaAKinematicParameter(CaAKinematicParameter.ParameterType.Lam1UserAtBaseTemperature, kinParams.lam1UserAtBaseTemperature));
            parameters.Add(new CaAKinematicParameter(CaAKinematicParameter.ParameterType.Lam2UserAtBaseTemperature, kinParams.lam2UserAtBaseTemperature));
            parameters.Add(new CaAKinematicParameter(CaAKinematicParameter.ParameterType.MuUserAtBaseTemperature, kinParams.muUserAtBaseTemperature));
            parameters.Add(new CaAKinematicParameter(CaAKinematicParameter.ParameterType.EpsUserAtBaseTemperature, kinParams.epsUserAtBaseTemperature));
            parameters.Add(new CaAKinematicParameter(CaAKinematicParameter.ParameterType.DelElUserAtBaseTemperature, kinParams.delElUserAtBaseTemperature));
            parameters.Add(new CaAKinematicParameter(CaAKinematicParameter.ParameterType.RngOffUserAtBaseTemperature, kinParams.rngOffUserAtBaseTemperature));
            parameters.Add(new CaAKinematicParameter(CaAKinematicParameter.ParameterType.rngScale, kinParams.rngSclUserAtBaseTemperature));
            parameters.Add(new CaAKinematicParameter(CaAKinematicParameter.ParameterType.TiltLongitudinalIndex, tiltFineIndexL));
            parameters.Add(new CaAKinematicParameter(CaAKinematicParameter.ParameterType.TiltTransversalIndex, tiltFineIndexT));
            return parameters;
        }

        /// <summary>
        /// Applies only the parameter types present in the list. Kin parameters are set in the kin
        /// module and also written to the user kinParams.bin file, which GetKinematicParameters
        /// then prefers over the factory file.
        /// </summary>
        public void SetCheckAndAdjustParameters(List<CaAKinematicParameter> parameters)
        {
            KinParams kinParams = _pointKinModule.CorrectionParameters;
            bool kinParamsChanged = false;
            double tiltFineIndexL = double.NaN;
            double tiltFineIndexT = double.NaN;
            foreach (CaAKinematicParameter parameter in parameters)
            {
                switch (parameter.Type)
                {
                    case CaAKinematicParameter.ParameterType.Lam1UserAtBaseTemperature:
                        kinParams.lam1UserAtBaseTemperature = parameter.Value;
                        kinParamsChanged = true;
                        break;
                    case CaAKinematicParameter.ParameterType.Lam2UserAtBaseTemperature:
                        kinParams.lam2UserAtBaseTemperature = parameter.Value;
                        kinParamsChanged = true;
                        break;
                    case CaAKinematicParameter.ParameterType.MuUserAtBaseTemperature:
                        kinParams.muUserAtBaseTemperature = parameter.Value;
                        kinParamsChanged = true;
                        break;
                    case CaAKinematicParameter.ParameterType.EpsUserAtBaseTemperature:
                        kinParams.epsUserAtBaseTemperature = parameter.Value;
                        kinParamsChanged = true;
                        break;
                    case CaAKinematicParameter.ParameterType.DelElUserAtBaseTemperature:
                        kinParams.delElUserAtBaseTemperature = parameter.Value;
                        kinParamsChanged = true;
                        break;
                    case CaAKinematicParameter.ParameterType.RngOffUserAtBaseTemperature:
                        kinParams.rngOffUserAtBaseTemperature = parameter.Value;
                        kinParamsChanged = true;
                        break;
                    case CaAKinematicParameter.ParameterType.rngScale:
                        kinParams.rngSclUserAtBaseTemperature = parameter.Value;
                        kinParamsChanged = true;
                        break;
                    case CaAKinematicParameter.ParameterType.TiltLongitudinalIndex:
                        tiltFineIndexL = parameter.Value;
                        break;
                    case CaAKinematicParameter.ParameterType.TiltTransversalIndex:
                        tiltFineIndexT = parameter.Value;
                        break;
                }
            }
            if (kinParamsChanged)
            {
                _pointKinModule.CorrectionParameters = kinParams;
                KinParams.WriteParamsToFile(kinParams,
                    Path.Combine(ScannerEnvironment.Instance.UserMachineConfigFolder, "kinParams.bin"));
            }
            // The tilt indices are sent only when the list carries both of them; one alone is
            // ignored.
            if (!double.IsNaN(tiltFineIndexL) && !double.IsNaN(tiltFineIndexT))
            {
                _sensorControl.SetTiltSensorFineIndices(tiltFineIndexL, tiltFineIndexT);
            }
        }

        /// <summary>
        /// Loads only the range offset from the list into the kin module, waits five seconds, runs
        /// the nadir check and then restores the original offset. First throws
        /// InvalidOperationException when the list has no range offset entry.
        /// </summary>
        public bool CheckCheckAndAdjustParameters(List<CaAKinematicParameter> parameters)
        {
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "Check C&A parameters");
            KinParams kinParams = _pointKinModule.CorrectionParameters;
            double originalRangeOffset = kinParams.rngOffUserAtBaseTemperature;
            CaAKinematicParameter rangeOffset = parameters.First(IsRangeOffset);
            kinParams.rngOffUserAtBaseTemperature = rangeOffset.Value;
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "Loading test parameters into the KinModule");
            _pointKinModule.CorrectionParameters = kinParams;
            Thread.Sleep(TimeSpan.FromSeconds(5));
            bool nadirOk = _sensorControl.CheckNadir();
            kinParams.rngOffUserAtBaseTemperature = originalRangeOffset;
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "Loading the orginal parameters into the KinModule");
            _pointKinModule.CorrectionParameters = kinParams;
            return nadirOk;
        }

        #endregion

        #region Observers and Scan Stores

        internal ScanPreviewObserver GetScanPreviewObserver(LivePreview currentPreview, ScanParameter scanParameter,
            Face scanFace = Face.Face1, int ignoreFirstPoints = 1)
        {
            // Every preview observer gets the same fixed preview size.
            return new ScanPreviewObserver(currentPreview, scanParameter, 960, 492, scanFace, ignoreFirstPoints);
        }

        /// <summary>
        /// Returns null when the observer cannot be created. The failure is traced and reported to
        /// clients as a lookup table notification.
        /// </summary>
        internal ILwpoScanLineObserver GetLwpoObserver(Guid resultId, IControlScanStore controlScanStore,
            ScanParameter scanParameter, RangeScan activity)
        {
            LookupTableTemperature temperatureRange = GetLookupTableTemperature();
            ILwpoScanLineObserver observer = null;
            try
            {
                observer = LwpoScanLineObserverFactory.Create(resultId, controlScanStore, scanParameter, activity,
                    temperatureRange);
            }
            catch (Exception ex)
            {
                TraceSource.TraceEvent(TraceEventType.Warning, 0,
                    "Field scan preview: Lookup Table decoding failed with error {0}", ex.Message);
                OnNotification(new Notification(NotificationCode.LookupTableDecodingFailed,
                    NotificationCategory.Activity, NotificationSeverity.Warning));
            }
            return observer;
        }

        /// <summary>
        /// Forces a fresh turret temperature reading and compares it with the kin base temperature.
        /// More than 10 degrees above gives Warm, more than 15 below gives Cold, so a difference of
        /// +12 gives Warm and -12 gives Normal.
        /// </summary>
        private LookupTableTemperature GetLookupTableTemperature()
        {
            TemperatureSensor.TurretTemperature.ForceRefresh();
            Temperature turretTemperature = TemperatureSensor.TurretTemperature.Value;
            Temperature difference = turretTemperature - KinParams.BaseTemperature;
            if (difference.Celsius > 10)
            {
                return LookupTableTemperature.Warm;
            }
            if (difference.Celsius < -15)
            {
                return LookupTableTemperature.Cold;
            }
            return LookupTableTemperature.Normal;
        }

        /// <summary>
        /// Returns the local store when any of this machine's addresses, as strings, appears among
        /// the control store's URIs. Otherwise it uses the store's own connection, and without one
        /// the first URI.
        /// </summary>
        internal IScanStore GetScanStore(IControlScanStore controlScanStore)
        {
            IPAddress[] hostAddresses = Dns.GetHostAddresses(Dns.GetHostName());
            IEnumerable<string> localAddresses = hostAddresses.Select(AddressToString);
            string[] matchingAddresses = localAddresses.Intersect(controlScanStore.GetUri()).ToArray();
            if (matchingAddresses.Any())
            {
                return LocalScanStore;
            }
            ScanStoreConnection connection = controlScanStore.GetScanStoreConnection();
            if (connection != null)
            {
                return ScanStoreFactory.Create(connection.Address, connection.NetTcpPort);
            }
            return ScanStoreFactory.Create(controlScanStore.GetUri().FirstOrDefault());
        }

        /// <summary>
        /// A null connection gives a null control store. "local", "localhost" (in any case) or one
        /// of this machine's addresses gives the local store, and any other address gets a network
        /// proxy.
        /// </summary>
        private IControlScanStore GetControlScanStore(ScanStoreConnection connection)
        {
            if (connection == null)
            {
                return null;
            }
            IPAddress[] hostAddresses = Dns.GetHostAddresses(Dns.GetHostName());
            if (connection.Address.ToLower() == "local" || connection.Address.ToLower() == "localhost" ||
                hostAddresses.Any(address => address.ToString() == connection.Address))
            {
                if (TraceSource.Switch.ShouldTrace(TraceEventType.Information))
                {
                    TraceSource.TraceEvent(TraceEventType.Information, 0, "Using local ScanStore");
                }
                return _localControlScanStore;
            }
            var proxy = new ControlScanStoreNetTcpBinaryTcpCombinationProxy(connection);
            if (TraceSource.Switch.ShouldTrace(TraceEventType.Information))
            {
                TraceSource.TraceEvent(TraceEventType.Information, 0,
                    "Using CombinedNetTcpBinaryTcp ScanStore at {0}:{1}/{2} ports",
                    connection.Address, connection.NetTcpPort, connection.BinaryRpcPort);
            }
            return proxy;
        }

        public void Dispose()
        {
            _disposeEvent.Set();
        }

        #endregion

        #region Cameras

        internal void SetCamExtLiveStream(bool onOff)
        {
            // The last frame is cleared first, so a reader never gets a frame from before this
            // call. A missing or not-ready camera makes the call a no-op.
            _lastLiveImage = null;
            if (_extCamera == null || !_extCamera.IsReady)
            {
                return;
            }
            if (onOff)
            {
                _extCamera.StartReadLifeImage(OnExtCamLiveImage);
                return;
            }
            _extCamera.StopReadLifeImage();
        }

        /// <summary>
        /// Returns a pending frame at once and clears it. Otherwise it waits up to one second for
        /// OnExtCamLiveImage to pulse, and returns null if no frame arrived.
        /// </summary>
        internal byte[] GetLastExtLiveImage()
        {
            lock (_lockCamExtLiveImage)
            {
                byte[] image = _lastLiveImage;
                _lastLiveImage = null;
                if (image != null)
                {
                    return image;
                }
                Monitor.Wait(_lockCamExtLiveImage, TimeSpan.FromSeconds(1));
                image = _lastLiveImage;
                _lastLiveImage = null;
                return image;
            }
        }

        /// <summary>
        /// Ignored when the camera is missing or not ready. The exposure is always set in Standard
        /// imaging mode.
        /// </summary>
        internal void SetExternalCameraExposure(TimeSpan newTimeSpan)
        {
            if (_extCamera != null && _extCamera.IsReady)
            {
                _extCamera.SetExposure(new CameraSetting(newTimeSpan, ImagingMode.Standard));
            }
        }

        /// <summary>
        /// Calibrated is true when the kin module holds parameters for the connected camera's
        /// serial number.
        /// </summary>
        internal ExtCameraProperties GetConnectedExtCameraParams()
        {
            ExtCameraProperties properties = _extCamera.ExtCameraParams();
            if (properties != null)
            {
                properties.Calibrated = _pointKinModule.ExtCamParams.Any(p => p.SerialNumber == properties.SerialNumber);
            }
            return properties;
        }

        /// <summary>
        /// Parameters with camera orientation calibration are preferred over parameters without it
        /// for the same serial number. The orientation comes from the laser orientation read before
        /// the picture is taken.
        /// </summary>
        internal FisheyeImage TakeCamExtPicture(CameraSetting camSettings)
        {
            if (_extCamera == null || !_extCamera.IsReady)
            {
                return null;
            }
            string serialNumber = _extCamera.SerialNumber;
            ExtCamParamsCollection extCamParams = _pointKinModule.ExtCamParams;
            ExtCamParams calibratedParams =
                extCamParams.FirstOrDefault(p => p.SerialNumber.Equals(serialNumber) && p.IsCamOriCalib);
            ExtCamParams uncalibratedParams =
                extCamParams.FirstOrDefault(p => p.SerialNumber.Equals(serialNumber) && !p.IsCamOriCalib);
            ExtCamParams cameraParams = calibratedParams ?? uncalibratedParams;
            ExtCamFisheyeImageOrientation orientation =
                _pointKinModule.ExtCameraFisheyeModel(_angleSensor.LaserOriDirection.Value, cameraParams);
            byte[] image = _extCamera.TakePicture(camSettings);
            return new FisheyeImage(image, orientation);
        }

        internal PinholeImage TakeCamIntPicture(CameraSetting camSettings, ImageWhiteBalance whiteBalance)
        {
            // Returns null when no camera is present or the camera is faulted.
            if (ImageGrabber == null || ImageGrabber.CameraFaulted)
            {
                return null;
            }
            IImageContainer imageContainer = ImageGrabber.CreateImageContainer(true, false, 1920, 1920);
            Face face;
            // The direction is read before the capture, and the pinhole model is computed for that
            // direction and the container's size.
            SensorDirection direction = _sensorControl.GetCameraDirection(out face);
            ImageGrabber.WhiteBalance = whiteBalance;
            ImageGrabber.CaptureImage(imageContainer, camSettings.ExposureTime, 5);
            imageContainer.ProcessCapturedImage();
            Tuple<ExteriorOrientation, InteriorOrientation> pinholeModel =
                _pointKinModule.CameraPinholeModel(direction, face, imageContainer.Width, imageContainer.Height);
            // The processed stream is copied whole into one array for the returned image.
            var imageData = new byte[imageContainer.ProcessedDataStream.Length];
            imageContainer.ProcessedDataStream.Read(imageData, 0, (int)imageContainer.ProcessedDataStream.Length);
            return new PinholeImage(imageData, pinholeModel.Item1, pinholeModel.Item2);
        }

        #endregion

        #region Validation

        /// <summary>
        /// Return the validation status of the activity to be executed. This method shall be called before starting the execution of an activity.
        /// </summary>
        /// <param name="activity">the <see cref = "Activity">activity</see> for which parameters shall be checked</param>
        public ValidationStatus ValidateScanParameters(Activity activity)
        {
            // Checks in order: a null activity, then a running group (Busy), then the
            // type-specific checks. Types without a specific check count as Valid.
            if (activity == null)
            {
                return ValidationStatus.NoActivity;
            }
            if (_activityState.CheckFlag(ScanControlState.ExecutingActivityGroup))
            {
                return ValidationStatus.Busy;
            }
            if (TraceSource.Switch.ShouldTrace(TraceEventType.Verbose))
            {
                TraceSource.TraceEvent(TraceEventType.Verbose, 0, "Validating Activity Parameters");
                activity.Accept(new ActivityLoggerVisitor(TraceSource, TraceEventType.Verbose,
                    ActivityLoggerVisitor.Mode.LogActivityName | ActivityLoggerVisitor.Mode.LogActivityParameters));
            }
            var rangeScan = activity as RangeScan;
            // A range scan is checked only while the sensor is Ready or Rotating. In any other
            // state it falls through to Valid.
            if (rangeScan != null &&
                (_sensorControl.State == SensorControlState.Ready || _sensorControl.State == SensorControlState.Rotating))
            {
                return ValidateRangeScan(rangeScan);
            }
            var imageScan = activity as ImageScan;
            if (imageScan != null)
            {
                return ValidateImageScan(imageScan);
            }
            var imageScanExtCam = activity as ImageScanExtCam;
            if (imageScanExtCam != null)
            {
                return ValidateImageScanExtCam(imageScanExtCam);
            }
            return ValidationStatus.Valid;
        }

        /// <summary>
        /// Both the azimuth and the elevation span must be at least one arc minute.
        /// </summary>
        private static bool IsWindowLargeEnough(HxWindow window)
        {
            Angle minimumAngle = Angle.FromDegreeMinSec(0, 1, 0);
            if (Angle.FromRadian(window.DeltaAz) < minimumAngle ||
                Angle.FromRadian(window.DeltaEl) < minimumAngle)
            {
                TraceSource.TraceEvent(TraceEventType.Verbose, 0,
                    "Window is too small to give a proper estimation");
                return false;
            }
            return true;
        }

        private ValidationStatus ValidateImageScanExtCam(ImageScanExtCam imageScanExtCam)
        {
            if (!IsWindowLargeEnough(imageScanExtCam.Window))
            {
                return ValidationStatus.WindowTooSmall;
            }
            return ValidationStatus.Valid;
        }

        private ValidationStatus ValidateImageScan(ImageScan imageScan)
        {
            if (!IsWindowLargeEnough(imageScan.Window))
            {
                return ValidationStatus.WindowTooSmall;
            }
            return ValidationStatus.Valid;
        }

        /// <summary>
        /// Checks run in order: quality type, distance, window and point counts, the point count
        /// limits, then whether the sensor accepts the scan parameters. The first failure decides
        /// the status.
        /// </summary>
        private ValidationStatus ValidateRangeScan(RangeScan rangeScan)
        {
            if (rangeScan.QualityType == QualityType.Unsupported)
            {
                return ValidationStatus.QualityNotSupported;
            }
            if (rangeScan.Distance < 0)
            {
                return ValidationStatus.InvalidDistance;
            }
            if (!IsWindowLargeEnough(rangeScan.Window) || rangeScan.NumAz < 2 || rangeScan.NumEl < 2)
            {
                return ValidationStatus.WindowTooSmall;
            }
            if (rangeScan.NumEl > 65535)
            {
                return ValidationStatus.TooManyElevationPoints;
            }
            if (rangeScan.NumAz > 655350)
            {
                return ValidationStatus.TooManyAzimuthPoints;
            }
            // Sensor error codes 1812 and 1813 map to their own statuses. Other sensor errors are
            // traced and give SensorError, and any other exception is traced and rethrown.
            try
            {
                GetRangeScanParameter(rangeScan);
            }
            catch (SensorException ex)
            {
                switch (ex.ErrorCode)
                {
                    case 1812:
                        return ValidationStatus.ResolutionNotSupported;
                    case 1813:
                        return ValidationStatus.ScanRateNotSupported;
                    default:
                        TraceSource.TraceException(ex);
                        return ValidationStatus.SensorError;
                }
            }
            catch (Exception ex)
            {
                TraceSource.TraceException(ex);
                throw;
            }
            return ValidationStatus.Valid;
        }

        /// <summary>
        /// The window is converted to sensor coordinates, and the request always uses Face1, no
        /// filter, and the quality type corrected for cube maps.
        /// </summary>
        internal ScanParameter GetRangeScanParameter(RangeScan rangeScan)
        {
            SensorWindow sensorWindow = _setup.Transform(rangeScan.Window);
            QualityType? qualityType = GetCubeMapCorrectedQualityType(rangeScan);
            return _sensorControl.GetRangeScanParameter(sensorWindow, Face.Face1, rangeScan.NumAz, rangeScan.NumEl,
                false, null, qualityType, rangeScan.RangeScanMode, null, default(RangeFilter), false,
                rangeScan.DoubleScan);
        }

        /// <summary>
        /// With more than 1 GB of memory the requested quality is used unchanged. Otherwise a cube
        /// map in Standard mode switches to the CubeMap quality when its resolution ratio is within
        /// 0.001 of 0.006 and external power is active. AzResolution 0.006 at distance 10 gives 10
        /// * 0.006 / 10 = 0.006.
        /// </summary>
        internal QualityType? GetCubeMapCorrectedQualityType(RangeScan rangeScan)
        {
            if (_featureManager.TotalPhysicalMemoryInGB > 1)
            {
                return rangeScan.QualityType;
            }
            bool isCubeMapResolution = Math.Abs(10 * rangeScan.AzResolution / rangeScan.Distance - 0.006) < 0.001;
            if (rangeScan.CubeMap && rangeScan.RangeScanMode == RangeScanMode.Standard)
            {
                if (isCubeMapResolution && GetPowerInfo().External.Active)
                {
                    return QualityType.CubeMap;
                }
            }
            return rangeScan.QualityType;
        }

        #endregion

        #region GPS and Miscellaneous

        public BluetoothState GetBluetoothState()
        {
            return _bluetoothManager.State;
        }

        /// <summary>
        /// Drops the stored fix when it is older than GpsPositionMaxAge, so callers get either a
        /// recent fix or null.
        /// </summary>
        public GpsPosition GetLastGpsPosition()
        {
            if (_lastGpsPosition != null)
            {
                RemoveOutdatedGpsPosition();
            }
            return _lastGpsPosition;
        }

        private void RemoveOutdatedGpsPosition()
        {
            if (_lastGpsPosition.ReceivedTime < DateTime.Now - GpsPositionMaxAge)
            {
                _lastGpsPosition = null;
                TraceSource.TraceInformation("Last GPS Position removed for being older than 10 seconds.");
            }
        }

        public MemoryHistory GetMemoryHistory(MemoryHistoryRequest request, FileStream logfile)
        {
            var generator = new MemoryHistoryGenerator();
            return generator.CreateMemoryHistoryBitmap(request, logfile);
        }

        public void ResetTimeout()
        {
            _timeoutManager.Reset();
        }

        public bool IsPinLocked()
        {
            return _timeoutManager.TimedOut;
        }

        public bool ValidateUnlockingKey(string key)
        {
            return _licenseManager.ValidateUnlockingKey(key);
        }

        /// <summary>
        /// Checks the lookup table folder for a table matching the resolution and temperature
        /// range.
        /// </summary>
        public bool IsLookupTableAvailable(double resolutionAt10Meters, LookupTableTemperature temperatureRange)
        {
            return PiCiLookupTableDecoderExtensions.IsLookupTableAvailable(
                ScannerEnvironment.Instance.LookupTablesFolder, resolutionAt10Meters, temperatureRange);
        }

        /// <summary>
        /// The user kinParams.bin, written by SetCheckAndAdjustParameters, takes precedence over
        /// the factory file.
        /// </summary>
        public KinematicParameters GetKinematicParameters()
        {
            string userKinParams = Path.Combine(ScannerEnvironment.Instance.UserMachineConfigFolder, "kinParams.bin");
            if (File.Exists(userKinParams))
            {
                return KinParamsExtension.Convert(KinParams.ReadParamsFromFile(userKinParams));
            }
            return KinParamsExtension.Convert(KinParams.ReadParamsFromFile(
                Path.Combine(ScannerEnvironment.Instance.FactoryMachineConfigFolder, "kinParams.bin")));
        }

        public Measurement.ScanParameter GetScanParameters()
        {
            return _scanParameters;
        }

        /// <summary>
        /// The Field360 comparison is made against the old parameters before they are replaced. The
        /// new parameters are saved, and only then are subscribers notified.
        /// </summary>
        public void SetScanParameters(Measurement.ScanParameter scanParameters)
        {
            bool field360ScanSettingChanged = !scanParameters.EqualsRegardingField360(_scanParameters);
            _scanParameters = scanParameters;
            SaveScanParameters(_scanParameters);
            OnScanParametersChanged(field360ScanSettingChanged);
        }

        public void UploadLookupTableFile(UploadFirmwareObject firmwareObject)
        {
            // Files whose names fail the lookup table name check are ignored. Others are stored in
            // the lookup table folder.
            if (!PiCiLookupTableDecoderExtensions.ValidateLookupTableName(firmwareObject.FileName))
            {
                return;
            }
            StoreUploadedFile(firmwareObject, ScannerEnvironment.Instance.LookupTablesFolder);
        }

        #endregion

        #region Internal Properties

        internal ISensorControl SensorControl
        {
            get { return _sensorControl; }
        }

        internal IPointKinModule KinModule
        {
            get { return _pointKinModule; }
        }

        internal ScannerType ScannerType
        {
            get { return _licenseManager.ScannerType; }
        }

        internal bool UpsideDown
        {
            get { return _upsideDownManager.UpsideDown; }
        }

        internal ScanControlProgress CurrentProgress
        {
            get { return _progress; }
        }

        internal LivePreview CurrentPreview
        {
            get { return _liveWysiwyg; }
            set { _liveWysiwyg = value; }
        }

        internal IPpsControl PpsControl
        {
            get { return _ppsControl; }
        }

        /// <summary>
        /// The setter unsubscribes from the old observer and subscribes to the new one. State is
        /// refreshed in between, so ProfilerRecording reflects the new observer at once.
        /// </summary>
        internal ProfilerScanLineObserver ScanProfilerStorageObserver
        {
            get { return _scanProfilerStorageObserver; }
            set
            {
                if (_scanProfilerStorageObserver != null)
                {
                    _scanProfilerStorageObserver.IsRecordingChanged -= OnProfilerIsRecordingChanged;
                }
                _scanProfilerStorageObserver = value;
                RefreshState("Profiler (StorageObserver)");
                if (_scanProfilerStorageObserver != null)
                {
                    _scanProfilerStorageObserver.IsRecordingChanged += OnProfilerIsRecordingChanged;
                }
            }
        }

        private void OnProfilerIsRecordingChanged(object sender, EventArgs e)
        {
            RefreshState("Profiler (IsRecording)");
        }

        internal ScanProfilePreviewLineObserver ScanProfilePreviewLineObserver
        {
            get { return _scanProfilePreviewLineObserver; }
            set { _scanProfilePreviewLineObserver = value; }
        }

        internal Algorithm.TargetFitModule.ITargetFitModule TargetFitModule
        {
            get { return _targetFitModule; }
        }

        internal ITiltSensor TiltSensor
        {
            get { return _tiltSensor; }
        }

        /// <summary>
        /// Use the temperature sensor to check the temperature
        /// </summary>
        /// <value><see cref="ITemperatureSensor"/>.</value>
        internal ITemperatureSensor TemperatureSensor
        {
            get { return _temperatureSensor; }
        }

        /// <summary>
        /// Use the camera to take image pictures and control the camera
        /// </summary>
        /// <value><see cref="IImageGrabber"/>.</value>
        public IImageGrabber ImageGrabber
        {
            get { return _imageGrabber; }
        }

        /// <summary>
        /// Use the warmUpControl the control the cool down and warm up mode of the scanner
        /// </summary>
        /// <value><see cref="Algorithm.IWarmUpControl"/>.</value>
        public Algorithm.IWarmUpControl WarmUpControl
        {
            get { return _warmUpControl; }
        }

        #endregion

        #region Event Raisers

        /// <summary>
        /// Each raiser checks the event for subscribers and raises it with this instance as the
        /// sender.
        /// </summary>
        protected virtual void OnActivePowerSourceChanged(PowerSourceSelectedId newValue)
        {
            if (ActivePowerSourceChanged != null)
            {
                ActivePowerSourceChanged(this, new ActivePowerSourceChangedArgs(newValue));
            }
        }

        protected virtual void OnProgressChanged(ProgressEventArgs e)
        {
            if (ProgressChanged != null)
            {
                ProgressChanged(this, e);
            }
        }

        internal void OnNotification(Notification e)
        {
            if (Notification != null)
            {
                Notification(this, e);
            }
        }

        protected virtual void OnScanParametersChanged(bool field360ScanSettingChanged)
        {
            if (ScanParametersChangedEvent != null)
            {
                TraceSource.TraceEvent(TraceEventType.Information, 0,
                    "OnScanParametersChanged: Field360ScanSettingChanged {0}", field360ScanSettingChanged);
                ScanParametersChangedEvent(this, new ScanParametersChangedEventArgs(field360ScanSettingChanged));
            }
        }

        protected void OnStateChanged(ScanControlState state)
        {
            if (StateChanged != null)
            {
                StateChanged(this, new ScanControlStateChangedArgs(state));
            }
        }

        protected virtual void OnPowerInfoChanged(PowerInfoChangedArgs e)
        {
            if (PowerInfoChanged != null)
            {
                PowerInfoChanged(this, e);
            }
        }

        protected virtual void OnDiskInfoChanged(object sender, DiskInfoChangedEventArgs e)
        {
            if (DiskInfoChanged != null)
            {
                DiskInfoChanged(this, e);
            }
        }

        private void OnWakeUpInfoChanged(object sender, WakeUpInfoChangedEventArgs e)
        {
            if (WakeUpInfoChanged != null)
            {
                WakeUpInfoChanged(this, e);
            }
        }

        private void OnUpsideDownChanged(object sender, UpsideDownEventArgs e)
        {
            if (UpsideDownChanged != null)
            {
                UpsideDownChanged(this, e);
            }
        }

        #endregion

        #region State Handlers

        /// <summary>
        /// Does nothing without compensation support. With Dynamic compensation the current tilt
        /// goes to the kin module, and any other mode forces OutOfRange.
        /// </summary>
        private void OnTiltChanged(Tilt oldValue, Tilt newValue)
        {
            if (!Features.IsCompensationSupported)
            {
                return;
            }
            if (CurrentConfiguration.TiltCompensation == TiltCompensation.Dynamic)
            {
                _pointKinModule.ChangeTilt(TiltSensor.Tilt.Value);
                return;
            }
            _pointKinModule.ChangeTilt(Tilt.OutOfRange);
        }

        /// <summary>
        /// Only a State property change refreshes State; other sensor properties are ignored.
        /// </summary>
        private void OnSensorControlPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "State")
            {
                RefreshState("SensorControl (StateProperty)");
            }
        }

        private void OnActivityStateChanged(object sender, EventArgs e)
        {
            RefreshState("ActivityState");
        }

        private void OnExtCameraChanged(object sender, EventArgs e)
        {
            RefreshState("CanonCamera");
        }

        private void OnCameraStateChanged(object sender, EventArgs e)
        {
            RefreshState("ImageGrabber");
        }

        private void OnOutOfTemperatureRangeChanged(bool oldValue, bool newValue)
        {
            RefreshState("TemperatureManagement");
        }

        private void OnShutdownRequested(object sender, EventArgs e)
        {
            RefreshState("PowerManagement");
        }

        private void OnWifiStateChanged(EventArgs e)
        {
            RefreshState("WifiManager (State)");
        }

        private void OnWifiConnectionStateChanged(WifiConnectionMessage message)
        {
            RefreshState("WifiManager (ConnectionState)");
        }

        private void OnBluetoothStateChanged(object sender, BluetoothStateChangedEventArgs e)
        {
            RefreshState("BluetoothManager");
        }

        private void OnTiltValidChanged(bool oldValue, bool newValue)
        {
            RefreshState("TiltSensor");
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Continuation for a faulted group task, which logs its first inner exception.
        /// </summary>
        private static void LogActivityGroupTaskFault(Task task)
        {
            if (task.Exception != null)
            {
                TraceSource.TraceInformation("Task aborded because of {0}", task.Exception.InnerException);
            }
        }

        private static Guid GetActivityGroupId(ExecutionContext context)
        {
            return context.ActivityGroup.Id;
        }

        private static void LogLiveImageTaskFault(Task task)
        {
            if (task.Exception != null)
            {
                TraceSource.TraceException(task.Exception);
            }
        }

        /// <summary>
        /// Small helpers used as method groups in the LINQ queries above.
        /// </summary>
        private static Activity GetActivity(ActivityGroupMember member)
        {
            return member.Activity;
        }

        private static bool IsCubeMap(RangeScan rangeScan)
        {
            return rangeScan.CubeMap;
        }

        private static bool IsRangeOffset(CaAKinematicParameter parameter)
        {
            return parameter.Type == CaAKinematicParameter.ParameterType.RngOffUserAtBaseTemperature;
        }

        private static string AddressToString(IPAddress address)
        {
            return address.ToString();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Gets image from stream,
        /// makes it available to <see cref="GetLastExtLiveImage"/>
        /// and returns the defined update rate
        /// </summary>
        /// <param name="stream">Image stream</param>
        /// <returns>Update rate</returns>
        private TimeSpan OnExtCamLiveImage(Stream stream)
        {
            // Copies the frame into a new array and stores it under the lock, then wakes any
            // GetLastExtLiveImage waiter. The returned span is the delay before the next frame:
            // 0.5 s normally, and 1 minute after a failed copy.
            try
            {
                var photoData = new byte[stream.Length];
                stream.CopyTo(new MemoryStream(photoData));
                lock (_lockCamExtLiveImage)
                {
                    //Set LifeImage
                    _lastLiveImage = photoData;
                    Monitor.PulseAll(_lockCamExtLiveImage);
                }
            }
            catch (Exception)
            {
                return TimeSpan.FromMinutes(1);
            }

            return TimeSpan.FromSeconds(0.5); // 500 ms
        }

        #endregion
    }
}
