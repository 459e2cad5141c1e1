/*
 * Keeps the client-side picture of one scanner backend and raises change notifications for it.
 * Init must run first: it decides whether the process runs on the scanner or on a PC, picks and
 * creates folders, and loads plugins. Connect creates the scan control and scan store proxies,
 * reads system info, features, state, disk, power, upside-down and wake-up data once, picks a
 * current project and opens an event session. SubscribeBackendEvents needs that session: it routes
 * pushed backend events into the property setters, which raise PropertyChanged and the Action
 * events. Disconnect clears the connection state and ends the session. Setting a new traverse
 * rebuilds the forbidden foresight names on a background task, under a lock on the shared name
 * set.
 */
namespace Alrinor.Scanning.View.Model
{
  using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
  using Traverse = Alrinor.Scanning.Data.Traverse;
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.ComponentModel.Composition.Hosting;
  using System.ComponentModel.Composition.Primitives;
  using System.Diagnostics;
  using System.IO;
  using System.Linq;
  using System.ServiceModel;
  using System.Threading.Tasks;

  using Alrinor.Scanning.Control;
  using Alrinor.Scanning.Data;
  using Alrinor.Scanning.Measurement;

  /// <summary>
  /// The environment the Scanning View is currently running in.
  /// </summary>
  public class ViewEnvironment : IViewEnvironment, INotifyPropertyChanged
  {
    /// <summary>
    /// Tracer instance of this application
    /// </summary>
    public static TraceSource Tracer = new TraceSource("VIEW");

    /// <summary>
    /// lock object for init and traverse calculation (it is not always guarantied, that only one instance of Field360 is running)
    /// </summary>
    private static readonly object UiSyncRoot = new object();

    /// <summary>
    /// Time stamp of the last read scanner state
    /// </summary>
    private static long? lastStateTime;

    /// <summary>
    /// Tool tips of the view
    /// </summary>
    public IEnumerable<KeyValuePair<object, object>> ToolTipList;

    /// <summary>
    /// Handler fields behind the custom event accessors; each stays null until a consumer
    /// subscribes, so every raise site checks for null first.
    /// </summary>
    private Action<InitMeasurementEventArgs> initMeasurementHandler;
    private Action<SetMeasurementParametersEventArgs> setMeasurementParametersHandler;
    private Action<Features> featuresChangedHandler;
    private Features features;
    private ScanControlState scannerState;
    private Action<ScanControlState> scannerStateHandler;
    private Action<PowerInfo> powerInfoChangedHandler;
    private PowerInfo powerInfo;
    private DiskInfo internalDisk;
    private DiskInfo externalDisk;
    private Traverse currentTraverse;
    private Project currentProject;
    private Action<ExtCameraProperties> connectedExternalCameraHandler;
    private bool storeOnRemoteComputer;
    private ScannerType scannerType;
    private bool isConnected;
    private TargetType defaulTargetType;
    private bool upsideDown;

    /// <summary>
    /// Ids returned by EventManager in SubscribeBackendEvents and passed back to Unsubscribe in
    /// Disconnect, which unsubscribes all seven ids.
    /// </summary>
    private long scanControlStateChangedSubscriptionId;
    private long powerInfoChangedSubscriptionId;
    private long diskInfoChangedSubscriptionId;
    private long wakeUpInfoChangedSubscriptionId;
    private long upsideDownChangedSubscriptionId;
    private long initMeasurementSubScriptionId;
    private long setMeasurementParametersSubscriptionId;

    private MmiMode mmiMode;
    private IPanelStack panelStack;
    private IScanControl scanControl;
    private PinCodeController pinCodeController;
    private IScanStore scanStore;
    private CamOriCalibReminder camOriCalibReminder;
    private SystemInfo systemInfo;
    private WakeUpInfo wakeUpInfo;
    private Guid currentProjectId;
    private bool invertWindowWhenUpsideDown;
    /// <summary>
    /// Manual override read by CanRemoveExternalDrive; the default true leaves the decision to the
    /// project location and the sensor state.
    /// </summary>
    private bool canRemoveExternalDrive = true;
    /// <summary>
    /// While false, ApplyWakeUpInfo drops every incoming wake-up update, so WakeUpInfo keeps its
    /// last value.
    /// </summary>
    private bool canMonitoring = true;

    /// <summary>
    /// Creates the forbidden-name set up front because the update methods lock on that instance.
    /// Every later culture change re-raises ScannerState through StringTable_CurrentCultureChanged.
    /// </summary>
    public ViewEnvironment()
    {
      this.CurrentTraverseForbiddenForesightNames = new HashSet<string>();
      StringTable.CurrentCultureChanged += this.StringTable_CurrentCultureChanged;
      // Default ports, used only by ScanStoreConnection when StoreOnRemoteComputer is true;
      // callers may overwrite them before connecting.
      this.ScanStoreBynaryRpcPort = 10001;
      this.ScanStoreNetTcpPort = 10000;
    }

    /// <summary>
    /// Property changed event
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    #region Events

    /// <summary>
    /// Raised only through EventManager_InitMeasurement, which SubscribeBackendEvents registers
    /// only when UseScanParametersFromScanControlAndSynchWithField360 is true.
    /// </summary>
    public event Action<InitMeasurementEventArgs> MeasurementControlInitMeasurementEvent
    {
      add
      {
        (this).initMeasurementHandler += value;
      }

      remove
      {
        (this).initMeasurementHandler -= value;
      }
    }

    /// <summary>
    /// Like the event above, this fires only after SubscribeBackendEvents has registered the
    /// backend subscription under the same condition.
    /// </summary>
    public event Action<SetMeasurementParametersEventArgs> MeasurementControlSetMeasurementParametersEvent
    {
      add
      {
        (this).setMeasurementParametersHandler += value;
      }

      remove
      {
        (this).setMeasurementParametersHandler -= value;
      }
    }

    #endregion Events

    #region Properties

    /// <summary>
    /// Built in Init from LoadableApplicationFolder; null until Init has run.
    /// </summary>
    public ComposablePartCatalog PluginCatalog { get; private set; }

    /// <summary>
    /// Copied from EnvironmentHelper in Init; until then it is false, so the Usb folder properties
    /// take the PC branch.
    /// </summary>
    public bool RunsOnScanner
    {
      get; 
      private set;
    }

    /// <summary>
    /// Assigned only in Init's PC branch; on the scanner it stays null and no path uses it.
    /// </summary>
    private string PcRootFolder
    {
      get; 
      set; }
    /// <summary>
    /// Set in Init to true when the scanner is local or this process runs on it; gates the two
    /// measurement subscriptions.
    /// </summary>
    public bool UseScanParametersFromScanControlAndSynchWithField360
    {
      get; 
      private set; 
    }

    /// <summary>
    /// On a PC this always reports true. On the scanner it asks the scan store, so it needs a
    /// completed Connect, because ScanStore is null before that.
    /// </summary>
    public bool UsbAvailable
    {
      get
      {
        if (!(this).RunsOnScanner)
        {
          return true;
        }
        var diskInfo = this.ScanStore.GetDiskInfo(StorageLocation.ExternalUsb);
        return diskInfo.Available;
      }
    }

    /// <summary>
    /// Gets the root of the first ready removable drive, "G:\" if there is none.
    /// </summary>
    private string GetUSBDriveLetter()
    {
      // Takes the first entry, in DriveInfo.GetDrives order, that is removable and ready; drives
      // that are not ready are skipped.
      var info = DriveInfo.GetDrives().FirstOrDefault(e => e.DriveType == DriveType.Removable && e.IsReady);
      if (info != null)
      {
        return info.Name;
      }

      // Fallback root used when no ready removable drive exists; the path then may not exist at
      // all.
      return @"G:\";
    }

    /// <summary>
    /// On the scanner this is the drive root itself, because Path.Combine with an empty second part
    /// returns the root, e.g. "G:\". On a PC it is PcRootFolder plus "\UsbTransfere".
    /// </summary>
    public string UsbTransfereFolder
    {
      get
      {
        var root = this.GetUSBDriveLetter();
        if (!(this).RunsOnScanner)
        {
          return (this).PcRootFolder + @"\UsbTransfere";
        }

        return Path.Combine(root, string.Empty);
      }
    }

    /// <summary>
    /// Example on the scanner with a stick at "H:\": Path.Combine gives "H:\Data". Init creates
    /// this folder when its drive exists.
    /// </summary>
    public string UsbDataFolder
    {
      get
      {
        var root = this.GetUSBDriveLetter();
        if (!(this).RunsOnScanner)
        {
          return (this).PcRootFolder + @"\UsbData";
        }

        return Path.Combine(root, "Data");
      }
    }

    public string UsbLogFolder
    {
      get
      {
        var root = this.GetUSBDriveLetter();
        if (!(this).RunsOnScanner)
        {
          return (this).PcRootFolder + @"\UsbLog";
        }

        return Path.Combine(root, "Log");
      }
    }

    /// <summary>
    /// Like UsbTransfereFolder, this resolves to the bare drive root on the scanner.
    /// </summary>
    public string UsbSystemFolder
    {
      get
      {
        var root = this.GetUSBDriveLetter();
        if (!(this).RunsOnScanner)
        {
          return (this).PcRootFolder + @"\UsbSystem";
        }

        return Path.Combine(root, string.Empty);
      }
    }

    public string UsbFirmwareFolder
    {
      get
      {
        var root = this.GetUSBDriveLetter();
        if (!(this).RunsOnScanner)
        {
          return (this).PcRootFolder + @"\UsbFirmware";
        }

        return Path.Combine(root, string.Empty);
      }
    }

    /// <summary>
    /// On a PC the path is built with the same "\UsbFirmware" suffix as UsbFirmwareFolder; on the
    /// scanner it is the drive root.
    /// </summary>
    public string UsbLicenseFolder
    {
      get
      {
        var root = this.GetUSBDriveLetter();
        if (!(this).RunsOnScanner)
        {
          return (this).PcRootFolder + @"\UsbFirmware";
        }

        return Path.Combine(root, string.Empty);
      }
    }

    /// <summary>
    /// GetLookupTableFileInfos searches this folder for every location other than internal memory.
    /// </summary>
    public string UsbLookupTablesFolder
    {
      get
      {
        var root = this.GetUSBDriveLetter();
        if (!(this).RunsOnScanner)
        {
          return (this).PcRootFolder + @"\UsbLookupTables";
        }

        return Path.Combine(root, @"LookupTables");
      }
    }

    /// <summary>
    /// This and the folder properties below are set once in Init: fixed E:/F: paths on the scanner,
    /// subfolders of PcRootFolder on a PC.
    /// </summary>
    public string LanguageFolder
    {
      get;
      private set;
    }

    public string IntensityMapFolder
    {
      get;
      private set;
    }

    public string LoadableApplicationFolder
    {
      get;
      private set;
    }

    public string UserConfigFolder
    {
      get;
      private set;
    }

    public string LogFolder
    {
      get;
      private set;
    }

    public string LookupTablesFolder
    {
      get;
      private set;
    }

    /// <summary>
    /// Set by Init from its scannerAddress argument, or to "localhost" when the scanner is local
    /// and no address is set yet. A later Init with a null address keeps the earlier value.
    /// </summary>
    public string FixedScannerAddress
    {
      get;
      private set;
    }

    public bool EnableTouchKeyboard
    {
      get;
      private set;
    }

    /// <summary>
    /// Starts from Init's argument; the command-line switches checked in Init can override it.
    /// </summary>
    public bool PhaseBased
    {
      get;
      private set;
    }

    /// <summary>
    /// Plain storage; nothing in this class reads or changes the mode.
    /// </summary>
    public MmiMode CurrentMmiMode
    {
      get
      {
        return (this).mmiMode;
      }

      set
      {
        (this).mmiMode = value;
      }
    }

    /// <summary>
    /// Plain storage with no notification; the class only holds the reference.
    /// </summary>
    public IPanelStack PanelStack
    {
      get
      {
        return (this).panelStack;
      }

      set
      {
        (this).panelStack = value;
      }
    }

    /// <summary>
    /// Created by Connect around the connected ScanControl and set to null by Disconnect.
    /// </summary>
    public PinCodeController PinCodeController
    {
      get
      {
        return (this).pinCodeController;
      }

      private set
      {
        (this).pinCodeController = value;
      }
    }
 
    /// <summary>
    /// Assigned in Connect and cleared in Disconnect. Methods that guard on null here (memory info,
    /// wake-up) do nothing while disconnected.
    /// </summary>
    public IScanStore ScanStore
    {
      get
      {
        return (this).scanStore;
      }

      private set
      {
        (this).scanStore = value;
      }
    }

    /// <summary>
    /// Created in Connect with an opened session and set to null in Disconnect;
    /// SubscribeBackendEvents dereferences it without a check.
    /// </summary>
    public ClientEventManager EventManager { get; private set; }

    /// <summary>
    /// Holds the result of CorrectAddressPc3729 after Connect and the empty string after
    /// Disconnect.
    /// </summary>
    private string ScanStoreAddress
    {
      get;
      set;
    }

    public int ScanStoreNetTcpPort
    {
      get;
      set;
    }

    public int ScanStoreBynaryRpcPort
    {
      get;
      set;
    }

    /// <summary>
    /// Written by the ConnectedExternalCamera setter as well as by callers; no notification is
    /// raised.
    /// </summary>
    public CamOriCalibReminder CamOriCalibReminder
    {
      get { return (this).camOriCalibReminder; }
      set { (this).camOriCalibReminder = value; }
    }

    /// <summary>
    /// The private setter is used only by the constructor, so the instance never changes. The
    /// update methods lock on it and mutate it in place.
    /// </summary>
    public HashSet<string> CurrentTraverseForbiddenForesightNames
    {
      get
      {
        return (this).currentForbiddenForesightNames;
      }

      private set
      {
        (this).currentForbiddenForesightNames = value;
      }
    }

    /// <summary>
    /// Builds a new connection object on each read. With a remote store it carries the address and
    /// both ports; otherwise it carries only the address. Connect reads it before ScanStoreAddress
    /// is assigned.
    /// </summary>
    public ScanStoreConnection ScanStoreConnection
    {
      get
      {
        return (this).StoreOnRemoteComputer
                 ? new ScanStoreConnection(this.ScanStoreAddress, this.ScanStoreNetTcpPort, this.ScanStoreBynaryRpcPort)
                 : new ScanStoreConnection(this.ScanStoreAddress);
      }
    }

    #endregion Properties

    #region IEvents

    /// <summary>
    /// Scanner features changed event
    /// </summary>
    public event Action<Features> FeaturesChanged
    {
      add
      {
        (this).featuresChangedHandler += value;
      }

      remove
      {
        (this).featuresChangedHandler -= value;
      }
    }

    /// <summary>
    /// Gets the scan control features.
    /// </summary>
    public Features Features
    {
      get
      {
        return (this).features;
      }

      private set
      {
        // Raises only on a real change, judged by the new value's Equals. Null to null is no
        // change; a non-null old value replaced by null counts as a change.
        bool updateRequired = (value == null && this.features != null) || (value != null && !(value.Equals(this.features)));
        if (updateRequired)
        {
          (this).features = value;

          // trigger event for all consumer
          if (featuresChangedHandler != null)
          {
            // Consumers receive the stored value, which may be null. UpdateFeatures also raises
            // PropertyChanged("Features") on every call, changed or not.
            this.featuresChangedHandler(this.features);
          }
        }
      }
    }

    /// <summary>
    /// Gets the system infos.
    /// </summary>
    /// <value>
    /// The system infos.
    /// </value>
    public SystemInfo SystemInfo
    {
      get
      {
        return (this).systemInfo;
      }

      private set
      {
        (this).systemInfo = value;
      }
    }

    /// <summary>
    /// Gets the wake up info
    /// </summary>
    public WakeUpInfo WakeUpInfo
    {
      get
      {
        return (this).wakeUpInfo;
      }

      private set
      {
        (this).wakeUpInfo = value;
      }
    }

    /// <summary>
    /// Gets the feature table (of a measurement control).
    /// </summary>
    /// <value>The feature table.</value>
    public IFeatureTable FeatureTable
    {
      get
      {
        // Looked up anew on every read from ScannerType, which is Unknown until Connect has parsed
        // the system info.
        return FeatureTableHelper.Get(ScannerType);
      }
    }

    /// <summary>
    /// Get the ScannerState
    /// </summary>
    public ScanControlState ScannerState
    {
      get
      {
        return (this).scannerState;
      }

      private set
      {
        // An equal state raises nothing. Disconnect assigns OFF, so a disconnect from any other
        // state notifies listeners.
        if (this.scannerState == value)
        {
          // Do nothing
          return;
        }

        this.scannerState = value;
        this.OnPropertyChanged(@"ScannerState");
        // CanRemoveExternalDrive depends on the SensorBusy flag of this state, so bindings on it
        // must be refreshed too.
        this.OnPropertyChanged(@"CanRemoveExternalDrive");
        if (this.scannerStateHandler != null)
        {
          // trigger event for all listener
          this.scannerStateHandler(this.scannerState);
        }
      }
    }

    /// <summary>
    /// Scanner state changed event
    /// </summary>
    public event Action<ScanControlState> ScannerStateChanged
    {
      add
      {
        (this).scannerStateHandler += value;
      }

      remove
      {
        (this).scannerStateHandler -= value;
      }
    }

    /// <summary>
    /// Current power state changed ($CHANGE message)
    /// </summary>
    public event Action<PowerInfo> PowerInfoChanged
    {
      add
      {
        (this).powerInfoChangedHandler += value;
      }

      remove
      {
        (this).powerInfoChangedHandler -= value;
      }
    }

    /// <summary>
    /// Read current power informations
    /// </summary>
    public PowerInfo PowerInfo
    {
      get
      {
        return (this).powerInfo;
      }

      private set
      {
        // Equal values are ignored. Disconnect sets null, which raises PropertyChanged but skips
        // the handler because of the non-null check below.
        if (this.powerInfo == value)
        {
          // Do nothing
          return;
        }

        this.powerInfo = value;
        this.OnPropertyChanged(@"PowerInfo");

        // trigger event for all listener
        if (this.powerInfoChangedHandler != null && this.powerInfo != null)
        {
          this.powerInfoChangedHandler(this.powerInfo);
        } 
      }
    }

    /// <summary>
    /// True if powerInfo is not null and there is no external power (Sld or rich line)
    /// and no internal battery with more than 10% alive
    /// </summary>
    public bool PowerLow
    {
      get
      {
        // Without power data nothing is reported as low; the same holds for PowerEmpty.
        if (this.powerInfo == null)
        {
          return false;
        }

        // The External entry counts as mains supply only when its Type is External; otherwise it
        // is treated as a battery in the checks below.
        bool external = this.powerInfo.External.Available && this.powerInfo.External.Type == PowerSourceType.External;
        if (external)
        {
          return false;
        }

        bool intBattery1 = this.powerInfo.IntBattery1.Available && this.powerInfo.IntBattery1.RemainingCapacity > 10;
        bool intBattery2 = this.powerInfo.IntBattery2.Available && this.powerInfo.IntBattery2.RemainingCapacity > 10;
        bool extBattery = this.powerInfo.External.Available && this.powerInfo.External.RemainingCapacity > 10;

        // Strictly above 10 counts as alive. Example: battery 1 at 10, battery 2 unavailable, no
        // external source gives true. Raise battery 1 to 11 and it gives false.
        return !((intBattery1) || (intBattery2) || (extBattery));
      }
    }

    /// <summary>
    /// True if powerInfo is not null and there is no external power (Sld or rich line)
    /// and no internal and external battery with any capacity left
    /// </summary>
    public bool PowerEmpty
    {
      get
      {
        if (this.powerInfo == null)
        {
          return false;
        }

        bool external = this.powerInfo.External.Available && this.powerInfo.External.Type == PowerSourceType.External;
        if (external)
        {
          return false;
        }

        // A source counts as empty when it is unavailable or at exactly zero. Example: battery 1
        // at 1 and the others unavailable gives false, because only zero capacity counts.
        bool intBattery1 = !this.powerInfo.IntBattery1.Available || this.powerInfo.IntBattery1.RemainingCapacity == 0;
        bool intBattery2 = !this.powerInfo.IntBattery2.Available || this.powerInfo.IntBattery2.RemainingCapacity == 0;
        bool extBattery = !this.powerInfo.External.Available || this.powerInfo.External.RemainingCapacity == 0;

        return ((intBattery1) && (intBattery2) && (extBattery));
      }
    }

    /// <summary>
    /// Read current internal memory informations
    /// </summary>
    public DiskInfo InternalDisk
    {
      get
      {
        return (this).internalDisk;
      }

      set
      {
        // The public setters are called by Connect, by the disk event handler and by Disconnect
        // (null); equal values raise nothing.
        if (this.internalDisk == value)
        {
          // Do nothing
          return;
        }

        this.internalDisk = value;
        this.OnPropertyChanged(@"InternalDisk");
      }
    }

    /// <summary>
    /// Read current usb memory informations
    /// </summary>
    public DiskInfo ExternalDisk
    {
      get
      {
        return (this).externalDisk;
      }

      set
      {
        if (this.externalDisk == value)
        {
          // Do nothing
          return;
        }

        this.externalDisk = value;
        this.OnPropertyChanged(@"ExternalDisk");
      }
    }

    /// <summary>
    /// Get secondary info about the measurement (not stored, so oriented)
    /// </summary>
    public Traverse CurrentTraverse
    {
      get
      {
        return currentTraverse;
      }
    }

    /// <summary>
    /// Gets the current project
    /// </summary>
    public Project CurrentProject
    {
      get
      {
        // Reading this has side effects. A project on an unavailable USB disk is dropped, and then
        // LoadCurrentProject may pick another one, which needs a non-null ScanStore. A null
        // ExternalDisk counts as still available here.
        if (currentProject != null &&
            currentProject.Location == StorageLocation.ExternalUsb &&
            ExternalDisk != null &&
            !ExternalDisk.Available)
        {
          // Current project stored on (now disconnected) usb device 
          // Remove reference but keep CurrentProjectId
          currentProject = null;
        }
        // Returns at once when a project is held; otherwise it reselects by CurrentProjectId,
        // which still names a dropped project, and falls back to the first project.
        LoadCurrentProject();
        return currentProject;
      }
    }

    /// <summary>
    /// Gets or sets the CanRemoveExternalDrive-property.
    /// </summary>
    public bool CanRemoveExternalDrive
    {
      get
      {
        // Reads the field, not the CurrentProject property, so checking removability never
        // triggers a project reload.
        if (currentProject == null)
        {
          return true;
        }

        if (!canRemoveExternalDrive)
        {
          return false;
        }

        // Example: a project on USB with SensorBusy set gives false; the same project while the
        // sensor is idle gives true, when the override is true.
        return !(currentProject.Location == StorageLocation.ExternalUsb && this.ScannerState.CheckFlag(ScanControlState.SensorBusy));
      }

      set
      {
        // Raises a notification even for an unchanged value, unlike most setters here.
        canRemoveExternalDrive = value;
        this.OnPropertyChanged("CanRemoveExternalDrive");
      }
    }

    /// <summary>
    /// Camera informations for latest connected external camera
    /// </summary>
    public event Action<ExtCameraProperties> ConnectedExternalCameraEvent
    {
      add
      {
        (this).connectedExternalCameraHandler += value;
      }

      remove
      {
        (this).connectedExternalCameraHandler -= value;
      }
    }

    /// <summary>
    /// Gets or sets the available camera which was detected on startup.
    /// </summary>
    public ExtCameraProperties ConnectedExternalCamera
    {
      get
      {
        return (this).connectedExternalCamera;
      }

      internal set
      {
        // True only for the step from no camera to some camera. notify also covers a change from
        // one camera to another, and from a camera to null.
        bool isConnectionEstablished = (value != null && this.connectedExternalCamera == null);
        bool notify = isConnectionEstablished || (this.connectedExternalCamera != null && !(this.connectedExternalCamera.Equals(value)));

        // answer question if external camera is plugged in for the next scan or not
        if (value != null && !value.IsCamOriCalib)
        {
          this.CamOriCalibReminder = CamOriCalibReminder.No;
        }
        else if (isConnectionEstablished && value.IsCamOriCalib && this.CamOriCalibReminder != CamOriCalibReminder.Ignore)
        {
          // Yes is set only on first connection of a calibrated camera and only if the user has
          // not chosen Ignore; in every other case the reminder stays as it was.
          this.CamOriCalibReminder = CamOriCalibReminder.Yes;
        }

        if (notify)
        {
          // The field changes only when notify is true. An Equal but different instance therefore
          // leaves the old instance stored.
          this.connectedExternalCamera = value;

          // trigger event for all consumer
          if (this.connectedExternalCameraHandler != null)
          {
            this.connectedExternalCameraHandler(this.connectedExternalCamera);
          }
        }
      }
    }

    public bool StoreOnRemoteComputer
    {
      get
      {
        return (this).storeOnRemoteComputer;
      }

      set
      {
        // Should be set before Connect: Connect, CorrectAddressPc3729 and ScanStoreConnection all
        // read it to choose between localhost and the given address.
        if (this.storeOnRemoteComputer == value)
        {
          // Do nothing
          return; 
        }

        (this).storeOnRemoteComputer = value;
        this.OnPropertyChanged(@"StoreOnRemoteComputer");
      }
    }

    /// <summary>
    /// number of processes monitoring on client and backend tells
    /// if monitoring was started once for client
    /// </summary>
    public bool CanMonitoring
    {
      get
      {
        return (this).canMonitoring;
      }

      set
      {
        if (this.canMonitoring == value)
        {
          // Do nothing
          return;
        }

        canMonitoring = value;
        this.OnPropertyChanged(@"CanMonitoring");
      }
    }

    /// <summary>
    /// Scanner type back end service running on
    /// </summary>
    public ScannerType ScannerType
    {
      get
      {
        return (this).scannerType;
      }

      private set
      {
        // Set once per Connect from SystemInfo.InstrumentType; Disconnect leaves the last value in
        // place.
        if (this.scannerType == value)
        {
            return;
        }

        this.scannerType = value;
        this.OnPropertyChanged(@"ScannerType");
      }
    }

    public bool IsConnected
    {
      get
      {
        return (this).isConnected;
      }

      // Connect sets this true only after every step has succeeded; Disconnect sets it false.
      set
      {
        if (this.isConnected == value)
        {
          // Do nothing
          return;
        }

        this.isConnected = value;
        this.OnPropertyChanged(@"IsConnected");
      }
    }

    /// <summary>
    /// Gets the "standard" targettype.
    /// </summary>
    public TargetType DefaulTargetType
    {
      get
      {
        return (this).defaulTargetType;
      }

      private set
      {
        // Compared with object.Equals, so two distinct but Equal instances raise nothing.
        if (object.Equals(this.defaulTargetType, value))
        {
          // Do nothing
          return;
        }

        this.defaulTargetType = value;
        this.OnPropertyChanged(@"DefaulTargetType");
      }
    }

    /// <summary>
    /// Get or set the current upside down state
    /// </summary>
    public bool UpsideDown
    {
      get
      {
        return (this).upsideDown;
      }

      set
      {
        if (this.upsideDown == value)
        {
          // Do nothing
          return;
        }

        (this).upsideDown = value;
        this.OnPropertyChanged(@"UpsideDown");
      }
    }
    #endregion

    #region IEvents Methods
    /// <summary>
    /// Loads the current project.
    /// </summary>
    /// <remarks>
    /// Tries to load the project with the current project id,
    /// otherwise the first available project.
    /// </remarks>
    public void LoadCurrentProject()
    {
      // Does nothing while a project is held; SetCurrentProject(null) or the USB-removal path
      // makes it reselect on the next call.
      if (this.currentProject != null)
      {
        return;
      }

      // The list is fetched once. GetProject then loads the full project for the chosen id.
      var projects = this.ScanStore.GetProjects().ToList();
      if (projects.Any(e => (e.Id == CurrentProjectId)))
      {
        this.SetCurrentProject(this.ScanStore.GetProject(CurrentProjectId));
      }

      // Reached both when the id is absent from the list and when GetProject returned null. With
      // an empty project list, currentProject stays null.
      if (this.currentProject == null)
      {
        if (projects.Count > 0)
        {
          this.SetCurrentProject(this.ScanStore.GetProject(projects[0].Id));
        } 
      }
    }

    /// <summary>
    /// Backup field for CurrentProjectId
    /// </summary>
    public Guid CurrentProjectId
    {
      get
      {
        return (this).currentProjectId;
      }

      // Plain storage. SetCurrentProject does not update it, so after a fallback to the first
      // project it still holds the earlier id.
      set
      {
        (this).currentProjectId = value;
      }
    }
    #endregion

    #region IViewEnvironment Methods

    /// <summary>
    /// Stored for consumers only; this class does not react to it.
    /// </summary>
    public bool InvertWindowWhenUpsideDown
    {
      get
      {
        return (this).invertWindowWhenUpsideDown;
      }

      set
      {
        (this).invertWindowWhenUpsideDown = value;
      }
    }

    public void Init(bool scannerLocal, bool enableTouchKeyboard, string scannerAddress, bool isPhaseBased = true)
    {
      // The static lock serializes Init across all instances in the process, since more than one
      // may run.
      lock (UiSyncRoot)
      {
        this.EnableTouchKeyboard = enableTouchKeyboard;
        this.PhaseBased = isPhaseBased;
      
        var commandLineArgs = Environment.GetCommandLineArgs();
        // The two switches are compared case-insensitively and checked in this order. If both are
        // given, the second check runs last and PhaseBased ends up true.
        if (commandLineArgs.Any(e => e.ToLower() == "/c10"))
        {
          this.PhaseBased = false;
        }

        commandLineArgs = Environment.GetCommandLineArgs();
        if (commandLineArgs.Any(e => e.ToLower() == "/p20"))
        {
          this.PhaseBased = true;
        }

        if (scannerAddress != null)
        {
          (this).FixedScannerAddress = scannerAddress;
        }

        if (scannerLocal && (this).FixedScannerAddress == null)
        {
          (this).FixedScannerAddress = "localhost";
        }

        // Must be known before the folder paths below, which all branch on it.
        this.RunsOnScanner = EnvironmentHelper.RunsOnScanner;
        this.UseScanParametersFromScanControlAndSynchWithField360 = scannerLocal || this.RunsOnScanner;

        if (!this.RunsOnScanner)
        {
          // Logger runs in  PF mode, write log files into PF directory
          this.PcRootFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolderOption.Create);
          // The suffix is appended by plain concatenation, so it must begin with a backslash.
          // Example: "C:\ProgramData" plus "\X" gives "C:\ProgramData\X".
          this.PcRootFolder += EnvironmentHelper.RootFolder ?? @"\Alrinor.Scanning";
          Directory.CreateDirectory(this.PcRootFolder);
        }

        this.UserConfigFolder =  this.RunsOnScanner ? @"E:\Config" : this.PcRootFolder + @"\Config";
        this.LanguageFolder = this.RunsOnScanner ? @"E:\Config\Language" : this.PcRootFolder + @"\Config\Language";
        this.IntensityMapFolder = this.RunsOnScanner ? @"E:\Config\IntensityMap" : this.PcRootFolder + @"\Config\IntensityMap";
        this.LoadableApplicationFolder = this.RunsOnScanner ? @"E:\Config\Applications" : this.PcRootFolder + @"\Config\Applications";
        this.LogFolder = this.RunsOnScanner ? @"E:\Log" : this.PcRootFolder + @"\Log";

        // LookupTablesFolder is not created here; GetLookupTableFileInfos checks that the folder
        // exists before listing it.
        this.LookupTablesFolder = this.RunsOnScanner ? @"F:\LookupTables" : this.PcRootFolder + @"\LookupTables";
        
        // The folders must exist before DirectoryCatalog is built below, because it reads the
        // Applications folder.
        Directory.CreateDirectory(this.LanguageFolder);
        Directory.CreateDirectory(this.IntensityMapFolder);
        Directory.CreateDirectory(this.LoadableApplicationFolder);
        Directory.CreateDirectory(this.UserConfigFolder);
        Directory.CreateDirectory(this.LogFolder);

        // Load all available parts...
        this.PluginCatalog = new DirectoryCatalog(this.LoadableApplicationFolder);
        // DirectoryCatalog scans the folder for assemblies once at construction; files added later
        // are not seen unless the catalog is refreshed.
        this.PluginCatalog = new DirectoryCatalog(this.LoadableApplicationFolder);

        try
        {
          // Let USB Driver try
          var usbDataDirectory = new DirectoryInfo(UsbDataFolder);
          // On a PC the data folder lies on a local drive, so a match is found and the folders are
          // created. On the scanner the fallback "G:\" may match no drive, and then nothing is
          // created.
          var info = DriveInfo.GetDrives().FirstOrDefault(e => e.RootDirectory.FullName == usbDataDirectory.Root.FullName);
          if (info != null)
          {
            // Any I/O error here, such as a drive that is not ready, is caught below so that Init
            // still completes.
            Directory.CreateDirectory(UsbDataFolder);
            Directory.CreateDirectory(UsbSystemFolder);
          }
        }
        catch (Exception)
        {
          // Do nothing, had no external drive
        }
      }
    }

    public bool Connect(string address)
    {
      // A null address fails at once without touching any state.
      if (address == null)
      {
        return false;
      }

      // An existing connection is kept as is; no reconnect happens even if the address differs.
      if (IsConnected)
      {
        Tracer.TraceEvent(TraceEventType.Warning, 0, "Connection already established");
        return true;
      }

      try
      {
        // With a remote store the scan store is reached on localhost; otherwise it runs at the
        // scanner address.
        var scanControl = ScanControlFactory.Create(address);

        string scanStoreAddress = StoreOnRemoteComputer ? "localhost" : address;
        var scanStore = ScanStoreFactory.Create(scanStoreAddress, ScanStoreConnection.NetTcpPort);

        long ticks;
        // The first state read also serves as a probe. If the backend is not up, the exception is
        // thrown here before any field is assigned.
        var scannerState = scanControl.GetState(out ticks);

        // Static hook into the scan control; Disconnect resets it to null.
        Setup.ResectionCalculator = scanControl.RunResectionCalculation;
        ScannerState = scannerState;
        ScanControl = scanControl;
        ScanStore = scanStore;

        // Must follow the ScanStore assignment, because with a remote store the correction queries
        // ScanStore.GetUri.
        ScanStoreAddress = CorrectAddressPc3729(address);

        UpdateSystemInfo(); // Features order bound to system info

        ScannerType scannerType;
        // The parse is case-sensitive and needs a non-null SystemInfo. Text that no enum name
        // matches gives ScannerType.Unknown.
        ScannerType = Enum.TryParse(SystemInfo.InstrumentType, false, out scannerType) ? scannerType : ScannerType.Unknown;
        UpdateFeatures();

        // Needs Features to be non-null, so it must stay after UpdateFeatures.
        DefaulTargetType = this.Features.HasFiberLaser ? TargetType.BWTarget4Inch : TargetType.BlackWhite;

        // Re-reads the state and records its time stamp in lastStateTime, which the probe read
        // above did not do.
        UpdateScannerState();
        UpdateScannerMemoryInfo();
        UpdateScannerPowerInfo();
        UpdateScannerUpsideDown();
        // ScanStore is already set at this point, so ApplyWakeUpInfo does not discard the value
        // unless CanMonitoring is false.
        UpdateWakeupInfo();
        UpdateScannerUpsideDown();

        LoadCurrentProject();

        this.PinCodeController = new PinCodeController(this.ScanControl);

        // The session is opened, but no callbacks are registered until SubscribeBackendEvents is
        // called.
        EventManager = new ClientEventManager(EventServiceFactory.Create(address));
        EventManager.OpenSession();

        Tracer.TraceInformation("Connection established");
        IsConnected = true;
        return true;
      }
      catch (EndpointNotFoundException)
      {
        // The backend endpoint is not reachable yet; the caller gets false and can try again
        // later.
        Tracer.TraceInformation("Backend not yet ready");
        // Resets whatever part of the state was assigned before the failure.
        Disconnect();
        return false;
      }
      catch (Exception ex)
      {
        Tracer.TraceEvent(TraceEventType.Warning, 0, "Connect failed due to {0}", ex.Message);
        Disconnect();
        return false;
      }
    }

    /// <summary>
    /// Requires a successful Connect, because EventManager is dereferenced without a check. Each
    /// returned id is kept for Disconnect.
    /// </summary>
    public void SubscribeBackendEvents()
    {
      // subscribe continuous events
      scanControlStateChangedSubscriptionId = EventManager.SubscribeScanControlStateChanged(scanControl_ScanControlStateChangedEvent);
      powerInfoChangedSubscriptionId = EventManager.SubscribePowerInfoChanged(scanControl_PowerInfoChangedEvent);
      diskInfoChangedSubscriptionId = EventManager.SubscribeDiskInfoChanged(EventsManager_DiskInfoChanged);
      wakeUpInfoChangedSubscriptionId = EventManager.SubscribeWakeUpInfoChanged(EventManager_WakeUpInfoChanged);
      upsideDownChangedSubscriptionId = EventManager.SubscribeUpsideDownChanged(EventManager_UpsideDownChanged);
      
      // The two measurement events are forwarded only when the scanner is local or this process
      // runs on it.
      if (this.UseScanParametersFromScanControlAndSynchWithField360)
      {
        initMeasurementSubScriptionId = EventManager.SubscribeInitMeasurement(EventManager_InitMeasurement);
        setMeasurementParametersSubscriptionId = EventManager.SubscribeSetMeasurementParameters(EventManager_SetMeasurementParameters);
      }
    }

    void EventManager_WakeUpInfoChanged(object sender, WakeUpInfoChangedEventArgs e)
    {
      this.ApplyWakeUpInfo(e.WakeUpInfo);
    }

    void EventsManager_DiskInfoChanged(object sender, DiskInfoChangedEventArgs e)
    {
      // A location other than the two known ones throws inside the event callback.
      switch (e.Location)
      {
        case StorageLocation.InternalMemory:
          InternalDisk = e.DiskInfo;
          break;
        case StorageLocation.ExternalUsb:
          ExternalDisk = e.DiskInfo;
          // After a USB change, a current project on a disk that has gone away is dropped.
          AdaptOnChangedExternalDiskInfo();
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    void scanControl_PowerInfoChangedEvent(object sender, PowerInfoChangedArgs e)
    {
      Tracer.TraceEvent(TraceEventType.Verbose, 0, "Power Info changed");
      // The setter filters repeats and forwards non-null values to PowerInfoChanged subscribers.
      PowerInfo = e.PowerInfo;
    }

    void scanControl_ScanControlStateChangedEvent(object sender, ScanControlStateChangedArgs e)
    {
      Tracer.TraceEvent(TraceEventType.Verbose, 0, "State Changed to {0}", e.State);
      ScannerState = e.State; 
    }

    void EventManager_UpsideDownChanged(object sender, UpsideDownEventArgs e)
    {
      UpsideDown = e.UpsideDown;
    }

    void EventManager_InitMeasurement(object sender, InitMeasurementEventArgs e)
    {
      // Forwards the backend event only when a consumer is attached; otherwise it is dropped.
      if (this.initMeasurementHandler != null)
      {
        this.initMeasurementHandler(e);
      }
    }

    void EventManager_SetMeasurementParameters(object sender, SetMeasurementParametersEventArgs e)
    {
      if (this.setMeasurementParametersHandler != null)
      {
        this.setMeasurementParametersHandler(e);
      }
    }

    private string CorrectAddressPc3729(string serviceAddress)
    {
      // when running console and background on pc, client and console should use localhost, which is also the default in backgrounds service host configured by configurator
      if (!StoreOnRemoteComputer)
      {
          return serviceAddress;
      }

      var localhostAddresses = ScanStore.GetUri();
      string result = null;

      foreach (var localhostAddress in localhostAddresses)
      {
        if (localhostAddress.Split('.')[0] == serviceAddress.Split('.')[0])
        {
          result = localhostAddress;
          break;
        }
      }

      // Without a match the first listed address is used; an empty list yields null.
      return result ?? localhostAddresses.FirstOrDefault();
    }

    public void Disconnect()
    {
      // Also used after a failed Connect, so each step copes with parts that were never assigned.
      // The field is cleared directly.
      scanControl = null;
      ScanStore = null;
      ScanStoreAddress = string.Empty;
      // Raises ScannerState and CanRemoveExternalDrive notifications unless the state was OFF
      // already.
      ScannerState = ScanControlState.OFF;
      InternalDisk = null;
      ExternalDisk = null;
      PowerInfo = null;
      SystemInfo = null;
      // The SystemInfo setter does not notify, so the change is raised here.
      OnPropertyChanged("SystemInfo");
      Setup.ResectionCalculator = null;

      this.PinCodeController = null;
      
      if (EventManager != null)
      {
        // Unsubscribes only while a session is open; in every case the manager reference is
        // dropped.
        if (EventManager.SessionAvailable)
        {
          EventManager.Unsubscribe(this.scanControlStateChangedSubscriptionId);
          EventManager.Unsubscribe(this.powerInfoChangedSubscriptionId);
          EventManager.Unsubscribe(this.diskInfoChangedSubscriptionId);
          EventManager.Unsubscribe(this.wakeUpInfoChangedSubscriptionId);
          EventManager.Unsubscribe(this.upsideDownChangedSubscriptionId);
          EventManager.Unsubscribe(this.initMeasurementSubScriptionId);
          EventManager.Unsubscribe(this.setMeasurementParametersSubscriptionId);
          
          EventManager.CloseSession();
        }

        EventManager = null;
      }

      // Features, ScannerType, WakeUpInfo, UpsideDown and the current project keep their last
      // values after this.
      IsConnected = false;
    }

    public IScanControl ScanControl
    {
      get
      {
        return this.scanControl;
      }

      private set
      {
        this.scanControl = value;
      }
    }
    #endregion

    /// <summary>
    /// Use <see cref="ConnectedExternalCamera"/> to set this property.
    /// </summary>
    /// <value>The connected external camera.</value>
    ExtCameraProperties connectedExternalCamera;

    /// <summary>
    /// Backup field for CurrentTraverseForbiddenForesightNames
    /// </summary>
    private HashSet<string> currentForbiddenForesightNames;

    /// <summary>
    /// Sets the current project.
    /// </summary>
    public void SetCurrentProject(Project currentProject)
    {
      // Also used with null to force a reselect; CurrentProjectId is not touched.
      this.currentProject = currentProject;
      this.OnPropertyChanged("CurrentProject");
      this.OnPropertyChanged("CanRemoveExternalDrive");
    }

    /// <summary>
    /// Sets the current traverse and recalculates the forbidden foresight names if it changed.
    /// </summary>
    public void SetCurrentTraverse(Traverse currentTraverse)
    {
      // Computed before the assignment so it compares with the old traverse. A null argument
      // always gives false.
      bool traverseChanged = currentTraverse != null && !currentTraverse.Equals(this.currentTraverse);
      if (this.currentTraverse != null)
      {
        // The old traverse is unhooked even when the same instance is set again, and is then
        // hooked anew below, so the handler is never attached twice.
        this.currentTraverse.PropertyChanged -= this.CurrentTraverse_PropertyChanged;
      }

      this.currentTraverse = currentTraverse;
      this.OnPropertyChanged("CurrentTraverse");
      if (this.currentTraverse == null)
      {
        return;
      }

      this.currentTraverse.PropertyChanged += this.CurrentTraverse_PropertyChanged;
      if (!traverseChanged)
      {
        return;
      }

      // Only a different traverse triggers a rebuild. The task reads CurrentTraverse when it runs,
      // so a traverse set later may be the one it processes.
      var task = new Task(this.UpdateCurrentTraverseForbiddenForesightNames);
      task.Start();
    }

    private void CurrentTraverse_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Runs synchronously on the thread that raised the change and takes the same lock as the
      // background rebuild.
      if (e.PropertyName == "TraverseSetups")
      {
        lock (this.currentForbiddenForesightNames)
        {
          // With a single station, earlier entries are discarded before the current setup is added
          // again.
          if (this.CurrentTraverse.NoOfStations == 1)
          {
            this.CurrentTraverseForbiddenForesightNames.Clear();
          }

          this.UpdateOneSetupInCurrentTraverseForbiddenForesightNames(this.CurrentTraverse.GetCurrentSetup());
        }
      }
    }

    public void UpdateScannerPowerInfo()
    {
      // Does nothing while disconnected; the setter filters repeated values.
      if (this.ScanControl == null)
      {
        return;
      }

      this.PowerInfo = this.ScanControl.GetPowerInfo();
    }

    private void AdaptOnChangedExternalDiskInfo()
    {
      // Reading CurrentProject runs its getter, which already drops a USB project on an
      // unavailable disk and may reload another. This block fires only if the reloaded project is
      // itself on USB; it expects ExternalDisk to be non-null then.
      if (this.CurrentProject != null &&
          this.CurrentProject.Location == StorageLocation.ExternalUsb &&
          !this.ExternalDisk.Available)
      {
        // Current project stored on (now disconnected) usb device 
        this.currentProject = null;
        // Only CurrentProject is notified here, not CanRemoveExternalDrive.
        this.OnPropertyChanged("CurrentProject");
      }
    }

    /// <summary>
    /// Update the UpsideDown Property
    /// </summary>
    public void UpdateScannerUpsideDown()
    {
      if (this.ScanControl == null)
      {
        return;
      }

      // Does nothing while disconnected; equal values raise nothing in the setter.
      this.UpsideDown = this.ScanControl.IsUpsideDown();
    }

    /// <summary>
    /// Reads the current disk informations
    /// </summary>
    public void UpdateScannerMemoryInfo()
    {
      if (this.ScanStore == null)
      {
        return; 
      } 

      this.InternalDisk = this.ScanStore.GetDiskInfo(StorageLocation.InternalMemory);
      this.ExternalDisk = this.ScanStore.GetDiskInfo(StorageLocation.ExternalUsb);
      // Runs after both disk infos are stored, so the USB check sees the fresh ExternalDisk.
      this.AdaptOnChangedExternalDiskInfo();
    }

    /// <summary>
    /// Update the scanner state
    /// </summary>
    /// <returns>True if scanner status have been changed, otherwise false.</returns>
    public bool UpdateScannerState()
    {
      if (this.ScanControl == null)
      {
        return false;
      }
      long time;
      // The time stamp is stored in the static field on every read, even when the state is
      // unchanged.
      var state = this.ScanControl.GetState(out time);
      lastStateTime = time;
      // The comparison runs before the assignment, because the setter itself would also suppress
      // an unchanged value; this is what lets the method report a change.
      if (ScannerState == state)
      {
        return false;
      }

      ScannerState = state;
      return true;
    }

    /// <summary>
    /// Fits the external camera setting of <paramref name="scanParam"/> to the connected camera: manual exposure
    /// when the camera is set to it, else the automatic method chosen before.
    /// </summary>
    internal void SetExternalCameraSettingForCurrentScanParameters(ScanParameter scanParam, bool manualExposure)
    {
      CameraSetting setting = scanParam.CameraSettingExternal;
      if (manualExposure)
      {
        // Example: a setting at AutomaticAdvanced with manualExposure false stays
        // AutomaticAdvanced, while one at Manual becomes plain Automatic.
        scanParam.CameraSettingExternal = setting.SetType(ImageExposureType.Manual);
      }
      else if (setting.ExposureType == ImageExposureType.Manual)
      {
        scanParam.CameraSettingExternal = setting.SetType(ImageExposureType.Automatic);
      }
    }

    internal void SetUseAdvancedExposureMethode(ScanParameter scanParam, bool newValue)
    {
      // Rebuilds the setting, keeping exposure time and imaging mode. The face is always Face1,
      // whatever it was before.
      scanParam.CameraSettingExternal = new CameraSetting(
          scanParam.CameraSettingExternal.ExposureTime,
          newValue ? ImageExposureType.AutomaticAdvanced : ImageExposureType.Automatic,
          scanParam.CameraSettingExternal.ImagingMode,
          Face.Face1);
    }

    public void UpdateFeatures()
    {
      if (this.ScanControl == null)
      {
        return;
      }

      // The setter raises FeaturesChanged only on a real change, while PropertyChanged below fires
      // on every call.
      Features = this.ScanControl.GetFeatures();
      this.OnPropertyChanged("Features");
    }

    public void UpdateSystemInfo()
    {
      if (this.ScanControl == null)
      {
        return;
      }

      // Get System Info
      this.SystemInfo = this.ScanControl.GetSystemInfo();
      this.OnPropertyChanged("SystemInfo");
    }

    public void UpdateWakeupInfo()
    {
      // Directly called manually after connection establishment
      // It is to early to call the ScanStore at this moment
      var wakeUpInfo = this.ScanControl.GetWakeUpInfo();
      this.ApplyWakeUpInfo(wakeUpInfo);
    }

    private void ApplyWakeUpInfo(WakeUpInfo newWakeUpInfo)
    {
      // Updates are dropped while disconnected or while monitoring is off; the event handler also
      // comes through here.
      if (this.ScanStore == null)
      {
        return; 
      }

      if (!CanMonitoring)
      {
        return;
      }

      WakeUpInfo = newWakeUpInfo;
      OnPropertyChanged("WakeUpInfo");
    }

    /// <summary>
    /// Gets the file infos to all lookup tables in this config.
    /// </summary>
    /// <returns>An array of files, each containing a lookup table in this config.</returns>
    public FileInfo[] GetLookupTableFileInfos(StorageLocation location)
    {
      string path; 
      
      // Internal memory uses the config lookup folder; any other location uses the USB lookup
      // folder.
      if (location == StorageLocation.InternalMemory)
      {
        path = this.LookupTablesFolder;
      } 
      else
      {
        path = this.UsbLookupTablesFolder;
      }

      // A missing folder gives an empty array rather than an exception. File order follows
      // Directory.GetFiles.
      if (Directory.Exists(path))
      {
        var files = Directory.GetFiles(path, @"PiCiLookupTable_*.bin");
        return files.Select(e => new FileInfo(e)).ToArray();
      }

      return new FileInfo[0];
    }

    private void UpdateCurrentTraverseForbiddenForesightNames()
    {
      // Runs on the background task started by SetCurrentTraverse and rebuilds the whole set from
      // scratch under the shared lock.
      lock (this.currentForbiddenForesightNames)
      {
        Tracer.TraceInformation("InitForbiddenForesightNames for {0}...", this.CurrentTraverse.Name);
        this.CurrentTraverseForbiddenForesightNames.Clear();

        // Foreseen points should not be resulted by point collimation and ignored when checking foresights
        if (this.CurrentTraverse.IsEmpty)
        {
          // Foreseen points only in first stations setup
          this.CurrentTraverseForbiddenForesightNames.UnionWith(this.ScanStore.GetPoints(this.CurrentTraverse.ProjectId).Select(e => e.Name).ToList().Distinct());
        }

        foreach (var traverseSetup in this.CurrentTraverse.TraverseSetups)
        {
          UpdateOneSetupInCurrentTraverseForbiddenForesightNames(traverseSetup);
        }

        Tracer.TraceInformation("InitForbiddenForesightNames done, contains {0} names", this.CurrentTraverseForbiddenForesightNames.Count);
      }
    }

    internal void UpdateOneSetupInCurrentTraverseForbiddenForesightNames(TraverseSetup traverseSetup)
    {
      var setupId = traverseSetup.SetupId;

      // For the station currently being set up, only its station point name is added.
      if (traverseSetup.StationIdx == this.CurrentTraverse.CurrentStationIdx)
      {
        // Current Station's setup
        var setup = this.ScanStore.GetSetup(this.CurrentTraverse.ProjectId, setupId);
        this.CurrentTraverseForbiddenForesightNames.Add(setup.StationPoint.Name);
        // * Backsight point : on IsStationSetupPointResult filter
        // * Foresight point : not needed, is forbidden by the current traverse nature. (first sight from instrument position)

        return; // Nothing for CurrentMeasure
      }

      // Relevent Station's setup (Need to calculate)
      var setupResults = this.ScanStore.GetResults(this.CurrentTraverse.ProjectId, setupId);
      // Takes the first calculated setup result; without one this setup adds nothing.
      var setupActualResult = setupResults.OfType<CalculateSetupResult>().FirstOrDefault();

      // null in case if project is Empty (no setup)
      if (setupActualResult == null)
      {
        return;
      }

      // Station point name forbidden
      switch (traverseSetup.StationIdx)
      {
        case 0: // Origin of first station
          // Station 0 forbids the target ids of all target scans except the foresight scan and any
          // backsight scan.
          var backsights0 = setupActualResult.Backsights.Select(e => e.Scan.Id).ToArray();
          // * Target names forbidden for all measures except backsights and foresight
          this.CurrentTraverseForbiddenForesightNames.UnionWith(
            from e in setupResults.OfType<TargetScanResult>()
            where e.Id != traverseSetup.ForesightResultId && backsights0.All(f => f != e.Id)
            select e.Target.Id);
          break;
        case 1: // Origin of second station
          this.CurrentTraverseForbiddenForesightNames.Add(setupActualResult.Setup.StationPoint.Name);
          // Station 1 adds its station name and uses only the first backsight; a result without
          // backsights throws here. Example: scans A (foresight), B (first backsight), C: only C's
          // target id is added.
          var backsights1 = setupActualResult.Backsights.Select(e => e.Scan.Id).First();
          // * Station point name forbidden for backsight points measure minus the one use as new station origin
          this.CurrentTraverseForbiddenForesightNames.UnionWith(
            from e in setupResults.OfType<TargetScanResult>()
            where e.Id != traverseSetup.ForesightResultId && e.Id != backsights1
            select e.Target.Id);
          break;
        default:
          // From the third station on, every target scan except the foresight is forbidden,
          // together with the station point name.
          this.CurrentTraverseForbiddenForesightNames.Add(setupActualResult.Setup.StationPoint.Name);
          // * Station point name forbidden for backsight and foresight points measure
          this.CurrentTraverseForbiddenForesightNames.UnionWith(
              from e in setupResults.OfType<TargetScanResult>()
              where e.Id != traverseSetup.ForesightResultId
              select e.Target.Id);
          break;
      }
    }

    /// <summary>
    /// Raised synchronously on the calling thread, which for backend events is whatever thread
    /// delivers them.
    /// </summary>
    protected internal virtual void OnPropertyChanged(string propName)
    {
      if (this.PropertyChanged != null)
      {
        this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
      }
    }

    private void StringTable_CurrentCultureChanged(object sender, EventArgs e)
    {
      // Refreshes bindings on ScannerState so any state text they show is read again in the new
      // culture.
      this.OnPropertyChanged("ScannerState");
    }
  }
}
