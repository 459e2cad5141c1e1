/*
 * Keeps the simulator's persisted configuration and the set of connected devices, and links them
 * to the local storage server and the license manager. The constructor reads the XML configuration
 * file, starts the storage server if it is not running, and watches culture changes. Init must
 * then run to create the license manager, which Dispose and the license methods use. ConnectDevice
 * checks a device, prepares remote storage if needed, and builds its SimulatorContext. Events from
 * contexts, the storage server, the global configuration and application settings flow back here.
 * Most of them end in WriteConfigFile or in a DeviceConnected event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.View.Infrastructure.Annotations;
using Alrinor.Scanning.View.Model;
using Alrinor.Scanning.View.ViewModels;

namespace Alrinor.Scanning.View.Managers
{
	/// <summary>
	/// Contains the configurations and infos of the Simulator that are persisted as by the Simulator host process.
	/// 
	/// Contains the current SimulatorContext 
	/// </summary>
	public sealed class ContextManager : INotifyPropertyChanged, IDisposable
	{
		/// <summary>
		/// Trace source shared by all instances, used for configuration and storage failures.
		/// </summary>
		private static readonly TraceSource Trace = new TraceSource("Simulator");

		/// <summary>
		/// Live contexts keyed by serial number; IsDeviceConnected and Dispose rely on this set.
		/// </summary>
		private readonly IDictionary<string, SimulatorContext> _deviceContexts;

		/// <summary>
		/// Scan-store ports held by connected devices that store remotely, keyed by serial number,
		/// so two devices cannot claim the same port.
		/// </summary>
		private readonly IDictionary<string,int> _storagePorts;
		
		private readonly string _configFileFullName;

		private bool _disposed;

		private SimulatorLicenseManager _licenseManager;

		private readonly StorageServerManager _storageServerManager;

		/// <summary>
		/// Discovered devices and their network endpoints, supplied from outside through
		/// DeviceEndPoints.
		/// </summary>
		private Dictionary<SystemInfo, IPEndPoint> _deviceEndPoints;

		private bool _developerMode;

		private SystemInfo _simulatorInfo;

		public event EventHandler<DeviceConnectedEventArgs> DeviceConnected;

		public event EventHandler<StorageSettingEventArgs> StorageSettingChanged;

		/// <summary>
		/// Keys are license profiles in the form built by SimulatorLicenseProfile: the last three
		/// characters of the instrument type, then " #", then the serial number; UpdateScanControl
		/// looks the current profile up here.
		/// </summary>
		private readonly Dictionary<string, string> _licenseKeys = new Dictionary<string, string>()
		{
			{"P01 #1", "LICENSE-KEY-P01-1"},
			{"P02 #1", "LICENSE-KEY-P02-1"},
			{"P15 #1", "LICENSE-KEY-P15-1"},
			{"P16 #1", "LICENSE-KEY-P16-1"},
			{"P20 #1", "LICENSE-KEY-P20-1"},
			{"P30 #1", "LICENSE-KEY-P30-1"},
			{"P40 #1", "LICENSE-KEY-P40-1"},
			{"P50 #1", "LICENSE-KEY-P50-1"},

			{"P01 #2", "LICENSE-KEY-P01-2"},
			{"P02 #2", "LICENSE-KEY-P02-2"},
			{"P15 #2", "LICENSE-KEY-P15-2"},
			{"P16 #2", "LICENSE-KEY-P16-2"},
			{"P20 #2", "LICENSE-KEY-P20-2"},
			{"P30 #2", "LICENSE-KEY-P30-2"},
			{"P40 #2", "LICENSE-KEY-P40-2"},
			{"P50 #2", "LICENSE-KEY-P50-2"},

			{"P01 #3", "LICENSE-KEY-P01-3"},
			{"P02 #3", "LICENSE-KEY-P02-3"},
			{"P15 #3", "LICENSE-KEY-P15-3"},
			{"P16 #3", "LICENSE-KEY-P16-3"},
			{"P20 #3", "LICENSE-KEY-P20-3"},
			{"P30 #3", "LICENSE-KEY-P30-3"},
			{"P40 #3", "LICENSE-KEY-P40-3"},
			{"P50 #3", "LICENSE-KEY-P50-3"},

			{"P01 #4", "LICENSE-KEY-P01-4"},
			{"P02 #4", "LICENSE-KEY-P02-4"},
			{"P15 #4", "LICENSE-KEY-P15-4"},
			{"P16 #4", "LICENSE-KEY-P16-4"},
			{"P20 #4", "LICENSE-KEY-P20-4"},
			{"P30 #4", "LICENSE-KEY-P30-4"},
			{"P40 #4", "LICENSE-KEY-P40-4"},
			{"P50 #4", "LICENSE-KEY-P50-4"},

		};

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ContextManager()
		{
			// create folders
			var appDataFolder = Environment.GetFolderPath(
				Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolderOption.Create);
			// The path is built with a backslash separator, so the folders below are Windows paths
			// under the common application data folder.
			appDataFolder += @"\Alrinor.Scanning";
			this.LogFolder = appDataFolder + @"\Log";
			LanguageFolder = appDataFolder + @"\Config\Language";
			UserConfigFolder = appDataFolder + @"\Config";

			_storageServerManager = new StorageServerManager();
			// Subscribed before Start below, so a switch to Running already creates StorageService
			// through StorageServerManagerOnStateChanged.
			_storageServerManager.StateChanged += StorageServerManagerOnStateChanged;

			_configFileFullName = Path.Combine(UserConfigFolder, "Simulator.config");

			// Must run before the next line because ReadConfigFile replaces GlobalConfiguration;
			// subscribing earlier would attach to an instance that is then discarded.
			this.ReadConfigFile();

			this.GlobalConfiguration.PropertyChanged += this.OnGlobalConfigurationPropertyChanged;

			// create list of Connected Contextes
			_deviceContexts = new Dictionary<string, SimulatorContext>();
			// The dictionaries are created before the storage server starts, because its state
			// handler reads _storagePorts.
			_storagePorts = new Dictionary<string, int>();

			// A server that is already running is not started again.
			if (!this.StorageServerRunning)
			{
				_storageServerManager.Start();
			}

			StringTable.CurrentCultureChanged += this.OnCurrentCultureChanged;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Init()
		{
			// Only created here, so Init must be called before Dispose, UpdateScanControl or any
			// change to SimulateScanner.
			this._licenseManager = new SimulatorLicenseManager();
			Properties.Settings.Default.PropertyChanged += this.OnPropertyChanged;
			// Starts or stops the license manager at once to match the SimulateScanner value read
			// from the file.
			this.UpdateLicenseManager();
		}

		public SimulatorConfiguration GlobalConfiguration { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }

		/// <summary>
		/// A live view of the global configuration's dictionary, so changes made through it are
		/// saved by the next WriteConfigFile.
		/// </summary>
		private IDictionary<string, ViewConfiguration> DeviceConfigurations 
		{ [MethodImpl(MethodImplOptions.NoInlining)]get { return this.GlobalConfiguration.DeviceConfigurations; } }

		public StorageServerManager StorageManager { [MethodImpl(MethodImplOptions.NoInlining)]get {return _storageServerManager;} }

		public string LogFolder { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }

		public string LanguageFolder { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set;}

		string UserConfigFolder { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set;}

		/// <summary>
		/// Reads the manager's current state each time rather than caching it.
		/// </summary>
		public bool StorageServerRunning { [MethodImpl(MethodImplOptions.NoInlining)]get { return _storageServerManager.State == AppState.Running; } }

		public Dictionary<SystemInfo, IPEndPoint> DeviceEndPoints 
		{ [MethodImpl(MethodImplOptions.NoInlining)]private get
			{
				return _deviceEndPoints;
			}
		  [MethodImpl(MethodImplOptions.NoInlining)]set
			{
				// Assigning the same dictionary again skips the lookup below.
				if (_deviceEndPoints==value)
				{
					return;
				}
				_deviceEndPoints = value;
				// The entry whose serial number has fewer than two characters, for example "1", is
				// taken as the simulator itself; if none matches, SimulatorInfo becomes null.
				this.SimulatorInfo = _deviceEndPoints.Keys.FirstOrDefault(c => c.SerialNr.Length < 2);
			}
		}

		IStorageService StorageService { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

		public bool DeveloperMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _developerMode; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (_developerMode == value)
				{
					return;
				}
				_developerMode = value;
				OnPropertyChanged("DeveloperMode");
			}
		}

		private string SimulatorLicenseProfile 
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// With no simulator device known, the profile is empty and so matches no license
				// key.
				if (this.SimulatorInfo==null)
				{
					return string.Empty;
				}
				var type = SimulatorInfo.InstrumentType;
				// Example: an instrument type ending in "P15" with serial "2" gives "P15 #2", a
				// key present in _licenseKeys.
				var typeStub = type.Substring(type.Length - 3);
				return string.Format("{0} #{1}", typeStub, SimulatorInfo.SerialNr);
			}
		}

		public SystemInfo SimulatorInfo 
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _simulatorInfo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Equals handles null on either side, so clearing an already null value raises
				// nothing.
				if (Equals(_simulatorInfo, value))
				{
					return;
				}
				_simulatorInfo = value;
				if (_simulatorInfo!=null)
				{
					// Only a non-null device updates the stored license profile; setting null
					// keeps the last saved profile.
					this.UpateLicenseProfile();
				}
				OnPropertyChanged("SimulatorInfo");
			}
		}

		/// <summary>
		/// Connects the given device  
		/// </summary>
		/// <param name="serialNr"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ConnectDevice(string serialNr)
		{
			// get ScanStorePort
			var storageSetting = GetStorageSettings(serialNr);

			// check if device is available
			var simulatorInfo = DeviceEndPoints.Keys.FirstOrDefault(c => c.SerialNr == serialNr);
			// The device may have vanished from DeviceEndPoints after the user picked it; in that
			// case nothing is created or saved.
			if (simulatorInfo == null)
			{
				MessageHandler.ShowErrorMessage(StringTable.Translate("Device no longer available@Simulator"), 
					                                StringTable.Translate("Error"));
				return;
			}

			// check firmware version
			CheckFirmwareVersion(simulatorInfo);

			// prepare storage server
			if(storageSetting.StoreOnRemoteComputer)
			{
				// A failed start of the remote store ends the connect before any context exists;
				// PrepareRemoteStorage has already told the user why.
				var result = PrepareRemoteStorage(serialNr);
				if (!result)
				{
					return;
				}
			}

			// connect
			var simulatorContext = CreateSimulatorContext(simulatorInfo);

			// A serial number that is already connected keeps its existing entry.
			if (!_deviceContexts.ContainsKey(serialNr))
			{
				_deviceContexts.Add(serialNr, simulatorContext);
			}
			// Ports are recorded only for remote storage, which is what PrepareRemoteStorage
			// checks against for later devices.
			if (storageSetting.StoreOnRemoteComputer && !_storagePorts.ContainsKey(serialNr))
			{
				_storagePorts.Add(serialNr, storageSetting.ScanStorePort);
			}
			if(DeviceConfigurations.ContainsKey(serialNr))
			{
				// The context's configuration replaces the stored one so later edits to it are
				// saved.
				DeviceConfigurations[serialNr] = simulatorContext.Configuration;
			}
			else
			{
				DeviceConfigurations.Add(serialNr, simulatorContext.Configuration);
			}
			// Saved before the handlers are attached, so this write does not depend on any context
			// event.
			this.WriteConfigFile();
			simulatorContext.SaveConfigurationRequired += SimulatorContextOnSaveConfigurationRequired;
			simulatorContext.ScannerStateChanged += this.ContextOnScannerStateChanged;
			simulatorContext.UnitsChanged += this.OnUnitsChanged;
			simulatorContext.PropertyChanged += this.OnDeviceConfigChanged;

			// if some dependent on to a global event her!
			OnDeviceConnected(serialNr, simulatorContext);
		}

		/// <summary>
		/// Disconnects the give device 
		/// </summary>
		/// <param name="serialNr"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DisconnectDevice(string serialNr)
		{
			// Unknown or already disconnected serial numbers are ignored, so repeated calls from
			// event handlers are harmless.
			if(!_deviceContexts.ContainsKey(serialNr))
			{
				return;
			}
			// get ScanStorePort
			var storageSetting = GetStorageSettings(serialNr);
			// store remote?
			if (storageSetting.StoreOnRemoteComputer && StorageService!=null)
			{
				// is still running
				var stillWakingUp = this.IsDeviceStillWakingUp(serialNr);
				// While the device is still waking up, its port stays reserved in _storagePorts
				// and the store service keeps running; only the context is removed.
				if (!stillWakingUp)
				{
					_storagePorts.Remove(serialNr);
					StorageService.StopStoreService(storageSetting.ScanStorePort);
				}
			}
			// Removed in every case, so ContextOnScannerStateChanged will not disconnect this
			// device twice.
			this._deviceContexts.Remove(serialNr);

			this.OnDeviceDisconnected(serialNr);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public StorageSetting GetStorageSettings(string serialNr)
		{
			StorageSetting setting;
			var result = GlobalConfiguration.StorageLocations.TryGetValue(serialNr, out setting);
			if (!result)
			{
				// A serial number with no saved setting gets a new default StorageSetting, which
				// is not added to the configuration.
				return new StorageSetting();
			}
			return setting;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsDeviceConnected(string serialNr)
		{
			return _deviceContexts.ContainsKey(serialNr);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetStorageSetting(string serialNr, StorageSetting storageSetting)
		{
			// write to config
			if (GlobalConfiguration.StorageLocations.ContainsKey(serialNr))
			{
				// The setting is stored even for a connected device, but that device's context
				// keeps the ports it was created with until it reconnects.
				GlobalConfiguration.StorageLocations[serialNr] = storageSetting;
			}
			else
			{
				GlobalConfiguration.StorageLocations.Add(serialNr, storageSetting);
			}
			this.WriteConfigFile();
			// Listeners are told only whether remote storage is on, not the port.
			OnStorageSettingChanged(serialNr, storageSetting.StoreOnRemoteComputer);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IList<int> GetAvailablePorts()
		{
			// Without a running storage server no ports are offered.
			if(StorageService==null)
			{
				return new List<int>();
			}
			var availablePorts = StorageService.GetAvailablePorts();
			var reserverPorts = GlobalConfiguration.GetReserverPorts();
			var unreservedAvailablePorts = availablePorts.Except(reserverPorts);
			// Example: the service offers 8002, 8000 and 8001 and 8001 is reserved in the
			// configuration, so the result is [8000, 8002].
			return unreservedAvailablePorts.OrderBy(i => i).ToList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SwitchDeveloperMode()
		{
			this.DeveloperMode = !this._developerMode;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			if(_disposed)
			{
				return;
			}
			
			// Keys are copied first because DisconnectDevice removes entries from the dictionary
			// being walked.
			var serialNrs = this._deviceContexts.Keys.ToArray();
			foreach (var serialNr in serialNrs)
			{
				DisconnectDevice(serialNr);
			}

			// Unsubscribed before disposing, so the server's shutdown does not re-enter
			// StorageServerManagerOnStateChanged and disconnect devices a second time.
			_storageServerManager.StateChanged -= StorageServerManagerOnStateChanged;
			this._storageServerManager.Dispose();
			this._licenseManager.Dispose();

			// Set only at the end.
			_disposed = true;
		}


		#region private
		/// <summary>
		/// Reads the AppConfig
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReadConfigFile()
		{
			// A missing file is not an error: a default configuration is used and the file is
			// written on the next save.
			if (!File.Exists(_configFileFullName))
			{
				Trace.TraceEvent(TraceEventType.Warning, 1,
				                 String.Format("GlobalConfiguration File {0} not found, using Default GlobalConfiguration",
				                               this._configFileFullName));
				GlobalConfiguration = new SimulatorConfiguration();
				return;
			}
			try
			{
				using (var reader = XmlReader.Create(_configFileFullName))
				{
					// The second argument tells the serializer not to verify the object name of
					// the root element.
					GlobalConfiguration = (SimulatorConfiguration) SimulatorConfiguration.Serializer.ReadObject(reader, false);
				}
			}
			catch (Exception ex)
			{
				Trace.TraceEvent(TraceEventType.Warning, 1,
					String.Format("Error reading of configuration file {0}:\n {1}",
							 _configFileFullName, ex.Message));
				Trace.TraceEvent(TraceEventType.Warning, 1,
					String.Format("Stack Trace: {0}", ex.StackTrace));
				// Any read or parse failure also falls back to defaults, so the next save
				// overwrites the unreadable file.
				GlobalConfiguration = new SimulatorConfiguration();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteConfigFile()
		{
			try
			{
				// Serializing into memory first means a serialization failure leaves the existing
				// file untouched.
				var ms = new MemoryStream();
				SimulatorConfiguration.Serializer.WriteObject(ms, GlobalConfiguration);
				File.WriteAllBytes(Path.GetFullPath(this._configFileFullName), ms.ToArray());
			}
			catch (Exception ex)
			{
				// Failures are only traced; callers are not told that the save failed.
				Trace.TraceEvent(TraceEventType.Warning, 1,
					String.Format("Error writing of configuration file {0}:\n {1}",
							 _configFileFullName, ex.Message));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpateLicenseProfile()
		{
			// save current global configuration
			Properties.Settings.Default.PropertyChanged -= this.OnPropertyChanged;
			// The settings handler is detached above so that setting LicenceProfile here does not
			// trigger UpdateScanControl; the settings are saved only when the profile really
			// differs.
			if (this.SimulatorLicenseProfile != Properties.Settings.Default.LicenceProfile)
			{
				Properties.Settings.Default.LicenceProfile = this.SimulatorLicenseProfile;
				Properties.Settings.Default.Save();
			}
			Properties.Settings.Default.PropertyChanged += this.OnPropertyChanged;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void CheckFirmwareVersion(SystemInfo c)
		{
			// FirmwareNr must be a version string such as "2.70".
			var scannnerVersion = new Version(c.FirmwareNr);
			var versionAttribute = Assembly.GetExecutingAssembly().GetName().Version;
			// Minor versions are compared in steps of ten: with assembly 2.68 and firmware 2.71,
			// 68/10 = 6 is less than 71/10 = 7, so the newer-firmware warning shows; with firmware
			// 2.65 both give 6 and no warning shows.
			if (versionAttribute.Major < scannnerVersion.Major ||
			    (versionAttribute.Major == scannnerVersion.Major && versionAttribute.Minor/10 < scannnerVersion.Minor/10))
			{
				MessageHandler.ShowWarning(
						StringTable.Translate(
							"The firmware of the selected device is newer as the Simulator.\nSome functions may not work as expected."),
				StringTable.Translate("Warning"));
			}
			// Firmware below 2.67, such as 2.66, gives a second warning, which may appear together
			// with the first.
			if (scannnerVersion < new Version(2, 67))
			{
				MessageHandler.ShowWarning(
					StringTable.Translate("The firmware of the selected device is older as the Pxx Simulator.\nSome features  may not work."),
					StringTable.Translate("Warning"));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private SimulatorContext CreateSimulatorContext(SystemInfo c)
		{
			// get DeviceConfiguration
			StorageSetting storageSetting = GetStorageSettings(c.SerialNr);
			// A device seen for the first time starts with a new ViewConfiguration.
			var configuration = DeviceConfigurations.ContainsKey(c.SerialNr)
				                  ? DeviceConfigurations[c.SerialNr]
				                  : new ViewConfiguration();

			// get DeviceEndPoint
			var deviceEndPoint = DeviceEndPoints[c];
			var hostName = deviceEndPoint.Address.ToString();
			// create context
			var context = new SimulatorContext(configuration, hostName, c.SerialNr)
				              {
					              Environment =
						              {
							              StoreOnRemoteComputer = storageSetting.StoreOnRemoteComputer,
						              }
				              };
			// get ports
			if (storageSetting.StoreOnRemoteComputer)
			{
				// These ports are set only for remote storage, and StorageService is non-null here
				// because PrepareRemoteStorage has just succeeded.
				context.Environment.ScanStoreNetTcpPort = storageSetting.ScanStorePort;
				context.Environment.ScanStoreBynaryRpcPort = StorageService.GetBinaryRpcPort(storageSetting.ScanStorePort);
			}
			context.Environment.CanMonitoring = c.CanMonitoring();
			return context;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool PrepareRemoteStorage(string serialNr)
		{
			// Checked first, because the remote store service needs the running server.
			if (!StorageServerRunning)
			{
				Trace.TraceEvent(TraceEventType.Warning, 0,
				                 "Start ScanStore for scanner {0} Failed: Storage Server is not Running",
				                 serialNr);
				MessageHandler.ShowErrorMessage(StringTable.Translate("Storage Server is not running@Simulator"),
				                                StringTable.Translate("Connection failed@Simulator"));
				return false;
			}

			var storageSetting = GetStorageSettings(serialNr);
			// A device that already holds a port may reuse it; another device's port is refused.
			// Example: serial A holds 8000 and serial B is set to 8000, so B fails with
			// PortAlreadyInUse.
			if (!_storagePorts.ContainsKey(serialNr) && _storagePorts.Values.Contains(storageSetting.ScanStorePort))
			{
				Trace.TraceEvent(TraceEventType.Warning, 0, "Start ScanStore for scanner {0} Failed: Port {1} is already in use.",
				                 serialNr, storageSetting.ScanStorePort);
				MessageHandler.ShowStorageServiceErrorMessage(StorageServiceError.PortAlreadyInUse);
				return false;
			}
			// Starts the store on the configured port and data path; any result other than Success
			// is traced and shown to the user.
			var error = StorageService.StartStoreService(storageSetting.ScanStorePort, storageSetting.DataPath);
			if (error == StorageServiceError.Success)
			{
				return true;
			}
			Trace.TraceEvent(TraceEventType.Warning, 0, "Start ScanStore for scanner {0} Failed: {1}",
			                 serialNr, MessageHandler.GetStorageServieErrorMessage(error));
			MessageHandler.ShowStorageServiceErrorMessage(error);
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsDeviceStillWakingUp(string serialNr)
		{
			// Callers must have checked that the serial number is connected, as this indexer
			// throws otherwise.
			var context = this._deviceContexts[serialNr];
			var scanControl = context.Environment.ScanControl;
			// No scan control yet means no wake-up can be running, so the device's storage may be
			// shut down.
			if (scanControl == null)
			{
				return false;
			}
			var wakeUpInfo = scanControl.GetWakeUpInfo();
			return wakeUpInfo.IsWakeUpActive;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateScanControl()
		{
			// Uses a scan control on the local host rather than on any connected device.
			var scanControl = ScanControlFactory.Create("localhost");
			// Throws if the current LicenceProfile, for example an empty one, is not a key of
			// _licenseKeys.
			var key = this._licenseKeys[Properties.Settings.Default.LicenceProfile];
			scanControl.SetLicenseKey(key);
			this.RestartLicenseManager();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestartLicenseManager()
		{
			// Detached during the restart so that settings changes made during it do not re-enter
			// OnPropertyChanged.
			Properties.Settings.Default.PropertyChanged -= this.OnPropertyChanged;
			this._licenseManager.Restart();
			Properties.Settings.Default.PropertyChanged += this.OnPropertyChanged;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateLicenseManager()
		{
			// Compared with true explicitly; any other value stops the license manager.
			if (GlobalConfiguration.SimulateScanner == true)
			{
				this.RestartLicenseManager();
				return;
			}
			this._licenseManager.Stop();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDeviceConfigChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only a replaced Configuration is mirrored into the global dictionary; the file is
			// written later on the context's save request.
			if (e.PropertyName != "Configuration")
			{
				return;
			}
			var context = sender as SimulatorContext;
			if (context == null)
			{
				return;
			}
			DeviceConfigurations[context.SerialNr] = context.Configuration;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ContextOnScannerStateChanged(object sender, ScanneStateChangedEventArgs e)
		{
			// if disconnected 
			if (!e.State.HasFlag(ScanControlState.IsDisconnected))
			{
				return;
			}
			// if context already disposed
			if (!this._deviceContexts.ContainsKey(e.SerialNr))
			{
				return;
			}
			// clean up
			this.DisconnectDevice(e.SerialNr);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnUnitsChanged(object sender, EventArgs eventArgs)
		{
			var context = sender as SimulatorContext;
			if (context == null)
			{
				return;
			}
			var ea = eventArgs as UnitChangedEventArgs;
			if(ea==null)
			{
				return;
			}
			// Units changed in one device are made global: the global configuration and every
			// stored device configuration receive them.
			GlobalConfiguration.SetUnits(ea);
			GlobalConfiguration.OnUnitsChanged();

			// inform all other configs
			foreach (var configuration in DeviceConfigurations.Values)
			{
				configuration.SetUnits(ea);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SimulatorContextOnSaveConfigurationRequired(object sender, EventArgs eventArgs)
		{
			// Contexts choose when to save; the whole global configuration is written each time.
			this.WriteConfigFile();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCurrentCultureChanged(object sender, EventArgs eventArgs)
		{
			// The new culture goes to the global configuration and every stored device
			// configuration, then is saved.
			GlobalConfiguration.SetCurrentCulture(StringTable.CurrentCulture);
			// inform all other configs
			foreach (var configuration in DeviceConfigurations.Values)
			{
				configuration.SetCurrentCulture(StringTable.CurrentCulture);
			}
			// write to file
			this.WriteConfigFile();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StorageServerManagerOnStateChanged(object sender, AppStateChangedEventArgs appStateChangedEventArgs)
		{
			var state = appStateChangedEventArgs.State;
			if (state == AppState.Running)
			{
				// A fresh local service client is made each time the server reaches Running.
				StorageService = StorageServiceFactory.Create("localhost");
			}
			else
			{
				// Cleared first, so the DisconnectDevice calls below skip StopStoreService; the
				// keys are copied because the loop changes the dictionary.
				StorageService = null;
				var serialNrs = _storagePorts.Keys.ToArray();
				foreach (var serialNr in serialNrs)
				{
					this.DisconnectDevice(serialNr);
				}
				// Needed because DisconnectDevice leaves the ports in place when StorageService is
				// null.
				_storagePorts.Clear();
			}
			OnPropertyChanged("StorageServerRunning");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnGlobalConfigurationPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only SimulateScanner affects licensing, but every global property change is saved to
			// the file.
			if (e.PropertyName == "SimulateScanner")
			{
				UpdateLicenseManager();
			}
			this.WriteConfigFile();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDeviceDisconnected(string serialNr)
		{
			if (this.DeviceConnected != null)
			{
				// Disconnection reuses DeviceConnected, with a null context and false.
				this.DeviceConnected(this, new DeviceConnectedEventArgs(serialNr, null, false));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				// These two setting names are recognised but need no action here.
				case "StoreOnRemoteComputer":
				case "ScanStorePort":
					break;
				case "LicenceProfile":
					// A new license profile is pushed to the local scan control and the license
					// manager is restarted.
					this.UpdateScanControl();
					break;
				case "ShowTraceListenerConsole":
					// Restarts tracing so the console setting takes effect, logging to LogFolder.
					SimulatorUtils.RestartTraceListener(this.LogFolder);
					break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDeviceConnected(string serialNr, SimulatorContext context)
		{
			if (this.DeviceConnected != null)
			{
				// Subscribers receive the new context together with true.
				this.DeviceConnected(this, new DeviceConnectedEventArgs(serialNr, context, true));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnStorageSettingChanged(string serialNr, bool storeOnRemoteComputer)
		{
			// Copied to a local first so that an unsubscribe between the check and the call cannot
			// leave a null handler.
			var handler = this.StorageSettingChanged;
			if (handler != null)
			{
				handler(this, new StorageSettingEventArgs(serialNr, storeOnRemoteComputer));
			}
		}

		#endregion

		#region NotifyPropertyChanged
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the <see cref="PropertyChanged" /> event.
		/// </summary>
		/// <param name="propertyName">Name of the proeprty that changed.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[NotifyPropertyChangedInvocator]
		private void OnPropertyChanged(string propertyName)
		{
			// Same local-copy pattern as OnStorageSettingChanged; nothing is raised when no one is
			// subscribed.
			var handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}
