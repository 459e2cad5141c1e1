/*
 * Builds a simulated scanner by overriding P20System's creation hooks. Each hook either registers
 * simulated module types in SystemModuleContainer or, when its Simulate flag is false, defers to
 * the base implementation. ProcMan, touch panel, display control, scan services, scan store and
 * service hosts ignore the flags and always come from this class. The hooks read the flags and
 * SensorStreamReplayFilesXML only when they run, so changes made afterwards do not affect modules
 * already created. Several hooks resolve modules registered by earlier hooks, so the base class
 * must call them in a fitting order.
 */
using System;
using System.Threading;
using System.Timers;
using System.Xml.Serialization;
using AngleSensors;
using WarmUp;
using Alrinor.Scanning;
using Alrinor.Scanning.BackendAdapter;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.P20.Sensor;
using Alrinor.Scanning.P20.Simulation;
using Alrinor.Scanning.ScanControl;
using Alrinor.Scanning.ScanControl.Executors;
using P20SensorSimulator = Alrinor.Scanning.P20.Simulation.P20SensorSimulator;

namespace Alrinor.Scanning.P20.Simulation
{
    public class P20SystemSimulator : P20System
    {
        public bool SimulateBaseBoard { get; set; }
        public bool SimulateSensorBoard { get; set; }
        public bool SimulateInternalCamera { get; set; }
        public bool SimulateExternalCamera { get; set; }
        public bool SimulateWifi { get; set; }
        public bool SimulateBluetooth { get; set; }
        public bool SimulateUpsideDownDetector { get; set; }
        public bool SimulateAssemblySensorControl { get; set; }
        public string SensorStreamReplayFilesXML { get; set; }
        public string KinematicParamsFile { get; set; }
        public bool SimulateWarmupModules { get; set; }

		/// <summary>
		/// Raised from HandleRestartInitiated, but only after RunSystem has subscribed it to power
		/// management.
		/// </summary>
		public event Action RestartRequested;

        /// <summary>
        /// By default only the base board is simulated; the other Simulate flags start false, so
        /// those modules come from the base implementations. An empty dataPath makes
        /// CreateScanStoreServices use the scanner environment's DataFolder.
        /// </summary>
        public P20SystemSimulator(bool showWindow = true, bool hasUsbDevice = true, string dataPath = "")
        {
            SimulateBaseBoard = true;
            SensorStreamReplayFilesXML = null;
            ShowWindow = showWindow;
            CustomDataPath = dataPath;
            HasUsbDevice = hasUsbDevice;
        }

        /// <summary>
        /// When false, CreateScanStoreServices skips setting up the USB storage location.
        /// </summary>
        bool HasUsbDevice { get; set; }

        string CustomDataPath { get; set; }
             
        /// <summary>
        /// Read in PostStartUp; when false, the view model and window are never created.
        /// </summary>
        bool ShowWindow { get; set; }

        protected override void CreateProcMan()
        {
            _tracer.TraceInformation("Creating Simulated ProcMan");
            this.SystemModuleContainer.Add(typeof(P20ProcManSimulator));
        }

        protected override void CreateLicenseManagement()
        {
            base.CreateLicenseManagement();

            // Resolving here works only because base.CreateLicenseManagement has already
            // registered an ILicenseManager.
            var licenseManager = this.SystemModuleContainer.Resolve<ILicenseManager>();

            // A license key is set only for the C5 scanner type; other types keep whatever the
            // base set up.
            if(licenseManager.ScannerType == ScannerType.ScanStationC5)
            {
                licenseManager.SetLicenseKey("LICENSE-KEY-PLACEHOLDER");
            }
            
        }

        protected override void CreateAlgorithms()
        {
            base.CreateAlgorithms();

            // A null or empty path leaves the kinematic correction as the base algorithms
            // configured it. The file is applied after base.CreateAlgorithms so that
            // IPointKinModule is already registered.
            if (!string.IsNullOrEmpty(KinematicParamsFile))
            {
                var kinParams = KinParams.ReadParamsFromFile(KinematicParamsFile);
                var kinModule = this.SystemModuleContainer.Resolve<IPointKinModule>();
                kinModule.CorrectionParameters = kinParams;
            }
        }

        protected override void CreateBaseBoard()
        {
            if (!SimulateBaseBoard)
            {
                base.CreateBaseBoard();
                return;
            }

            _tracer.TraceInformation("Creating Simulated Baseboard");

            this.SystemModuleContainer.Add(typeof(BaseBoardSimulator));
            // The user interface module is registered only together with the simulated base board.
            this.SystemModuleContainer.Add(typeof(P20.UserInterface));
        }

        protected override void CreateSensorBoard()
        {
            if (!SimulateSensorBoard)
            {
                base.CreateSensorBoard();
                return;
            }

            _tracer.TraceInformation("Creating Simulated Sensorboard");

            this.SystemModuleContainer.Add(typeof(SimulatedPointCloudCollection));

            this.SystemModuleContainer.Add(typeof(Alrinor.Scanning.P20.Simulation.P20SensorSimulator));
            this.SystemModuleContainer.Add(typeof(SensorAngleAdapter));
            this.SystemModuleContainer.Add(typeof(TemperatureSensor));
            this.SystemModuleContainer.Add(typeof(TemperatureManagement));
            this.SystemModuleContainer.Add(typeof(SimulatedTiltSensor));
            this.SystemModuleContainer.Add(typeof(SimulatedMotorControl));
            this.SystemModuleContainer.Add(typeof(PpsControl));
            
            // Runs last because it resolves the P20SensorSimulator registered above. When the
            // sensor board is not simulated this never runs, so the replay XML is ignored.
            FeedReplayFilesIntoSimulator(this.SensorStreamReplayFilesXML);
      
        }

        protected override void CreateWarmUpModules()
        {
            if (!SimulateWarmupModules)
            {
                base.CreateWarmUpModules();
                return;
            }

            _tracer.TraceInformation("Creating Simulated WarmUp Modules");
            this.SystemModuleContainer.Add(typeof(WarmUp.WarmUpControl));
        }

        /// <summary>
        /// Deserializes the XML into ReplayFiles, copies its four flags onto the sensor simulator,
        /// then queues the files in document order. For example, fileNames "a.bin" and "" give
        /// PushReplayFile("a.bin") and then PushReplayFile(null). Any exception, such as malformed
        /// XML, is traced and aborts the rest, but flags and files already applied stay in effect.
        /// </summary>
        void FeedReplayFilesIntoSimulator(string replayFilesXML)
        {
            if (replayFilesXML == null || replayFilesXML.Equals(string.Empty))
            {
                return;
            }

            try
            {
                var serializer = new XmlSerializer(typeof (ReplayFiles));
                var reader = new System.IO.StringReader(replayFilesXML);
                var replayFiles = (ReplayFiles) serializer.Deserialize(reader);
                reader.Close();

                var sensorSimulator = SystemModuleContainer.Resolve<P20.Simulation.P20SensorSimulator>();
                sensorSimulator.RealTimeSimulation = replayFiles.RealTime;
                sensorSimulator.BlendSimulatedPointCloud = replayFiles.BlendReplayFiles;
                sensorSimulator.PopSimPointCloudAfterEachScan = replayFiles.PopAfterEachReplayFile;
                sensorSimulator.PopSimPointCloudBeforeEachScan = replayFiles.PopBeforeEachReplayFile;

                if (replayFiles.FileNames != null)
                {
                    foreach (var fileName in replayFiles.FileNames)
                    {
                        if (fileName.Length > 0)
                        {
                            sensorSimulator.PushReplayFile(fileName);
                        }
                        else
                        {
                            // Add a null as a placeholder to indicate
                            // that the simulator should simulate its own point cloud.
                            sensorSimulator.PushReplayFile(null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // If we encounter an error - ignore the replay files
                _tracer.TraceInformation("Replay files could not be loaded: {0}", ex);
                return;
            }
        }

        protected override void CreateExternalCamera()
        {
            if (!SimulateExternalCamera)
            {
                base.CreateExternalCamera();
                return;
            }

            // Setting SimulateExternalCamera to true makes startup throw here, because no
            // simulated external camera exists.
            throw new NotSupportedException("There is not Simulation for the External Camera");
        }

        protected override void CreateInternalCamera()
        {
            if (!SimulateInternalCamera)
            {
                base.CreateInternalCamera();
                return;
            }

            _tracer.TraceInformation("Creating Simulated Camera");
            this.SystemModuleContainer.Add(typeof(VectorCameraSimulation));
            // The camera is initialized immediately after registration, before the image grabber
            // that uses the camera is added.
            var vCam = this.SystemModuleContainer.Resolve<IVectorCamera>();
            vCam.VectorCameraTypeAvailable += this.SystemModuleContainer.Resolve<LicenseManagement.LicenseManagementThreadSafe>().VectorCameraTypeAvailableEventHandler;
            vCam.Initialize(false);
            this.SystemModuleContainer.Add(typeof(P20.P20ImageGrabber));
        }

        protected override void CreateWifi()
        {
            if (!SimulateWifi)
            {
                base.CreateWifi();
                return;
            }
            
            _tracer.TraceInformation("Creating Simulated Wifi");

            this.SystemModuleContainer.Add(typeof(WifiManagerSimulation));
            this.SystemModuleContainer.Resolve<IWifiManager>().Initialize();
        }

        protected override void CreateBluetooth()
        {
            if (!SimulateBluetooth)
            {
                base.CreateBluetooth();
                return;
            }
            _tracer.TraceInformation("Creating Simulated Bluetooth");

            this.SystemModuleContainer.Add(typeof(BluetoothManagerSimulation));
            this.SystemModuleContainer.Resolve<IBluetoothManager>().Initialize(0);
        }

        /// <summary>
        /// Always simulated; there is no flag to use the real touch panel.
        /// </summary>
        protected override void CreateTouchPanel()
        {
            _tracer.TraceInformation("Creating Simulated TouchPanel");
            this.SystemModuleContainer.Add(typeof(P20TouchPanelSimulation));
        }


        protected override void CreateDisplayControl()
        {
            _tracer.TraceInformation("Creating Simulated DisplayControl");

            this.SystemModuleContainer.Add(typeof(DisplayControlSimulation));
        }

        protected override void CreateUpsideDownDetector()
        {
            if (!SimulateUpsideDownDetector)
            {
                base.CreateUpsideDownDetector();
                return;
            }

            _tracer.TraceInformation("Creating Simulated UpsideDownDetector");

            this.SystemModuleContainer.Add(typeof(P20UpdateSideDownDetectorSimulation));
        }

        /// <summary>
        /// Registered unconditionally, the same as on the real system. The executor factory and
        /// scan control come before the service that exposes them.
        /// </summary>
        protected override void CreateScanSensorServices()
        {
            _tracer.TraceInformation("Creating ScanSensor services");

            this.SystemModuleContainer.Add(typeof(ExecutorFactory));
            this.SystemModuleContainer.Add(typeof(Alrinor.Scanning.ScanControl.ScanControl));
            this.SystemModuleContainer.Add(typeof(Alrinor.Scanning.ScanControl.ScanControlService));

            this.SystemModuleContainer.Add(typeof(TransactionalStore));
            
            this.SystemModuleContainer.Add(typeof(SystemControl));
            this.SystemModuleContainer.Add(typeof(MeasurementControl));
            this.SystemModuleContainer.Add(typeof(StoreControl));

            this.SystemModuleContainer.Add(typeof(Alrinor.Scanning.Measurement.EventService));

            this.SystemModuleContainer.Add(typeof(P20AssemblySensorControl));

            this.SystemModuleContainer.Add(typeof(Alrinor.Scanning.AssemblyControl.AssemblyControlService));
        }

        protected override void CreateExtraServices()
        {
           
            // Registers the service that the SimulatorControlServiceHost in CreateServicesHosts
            // exposes.
            this.SystemModuleContainer.Add(typeof(SimulatorControlService)); 

        }
    
        protected override void CreateServicesHosts()
        {
            _tracer.TraceInformation("Creating & Starting Service hosts");

            this.SystemModuleContainer.Add(typeof(ScanControlServiceHost));

            this.SystemModuleContainer.Add(typeof(ScanStoreServiceHost));

            this.SystemModuleContainer.Add(typeof(BinaryRpcServiceHost));
            var host = this.SystemModuleContainer.Resolve<BinaryRpcServiceHost>();
            _tracer.TraceInformation("Starting BinaryRPC service at port {0}", 10001);
            // The host is started on port 10001 before any service is attached. Both store
            // services resolved below must already exist, so CreateScanStoreServices has to have
            // run before this hook.
            host.Start(10001);

            var controlScanStoreService = this.SystemModuleContainer.Resolve<ControlScanStoreService>();
            host.AddService(controlScanStoreService);

            var scanStoreService = this.SystemModuleContainer.Resolve<ScanStoreService>();
            host.AddService(scanStoreService);

            this.SystemModuleContainer.Add(typeof(EventServiceHost));

            this.SystemModuleContainer.Add(typeof(SimulatorControlServiceHost));

            this.SystemModuleContainer.Add(typeof(Alrinor.Scanning.AssemblyControl.AssemblyControlServiceHost));
        }

        protected override void PostStartUp()
        {
            // The trace is written even when ShowWindow is false and no UI is created.
            _tracer.TraceInformation("Creating Simulator UI");

            if (!ShowWindow)
            {
                return;
            }

            this.SystemModuleContainer.Add(typeof (MainWindowVM));
            var viewModel = this.SystemModuleContainer.Resolve<MainWindowVM>();

            // The dialog runs on its own STA thread because WPF windows require STA and ShowDialog
            // blocks until the window closes. As a background thread, it does not keep the process
            // alive after the system stops.
            var simulatorThread = new Thread(() =>
                                                 {
                                                     var window = new MainWindow(viewModel);
                                                     window.ShowDialog();

                                                 });
            simulatorThread.IsBackground = true;
            simulatorThread.Name = "ShowDialog";
            simulatorThread.SetApartmentState(ApartmentState.STA);
            simulatorThread.Start();
        }

        protected override void CreateScanStoreServices()
        {
            _tracer.TraceInformation("Creating ScanStore services");

            // An empty CustomDataPath selects the environment's internal data folder; any other
            // value replaces it.
            var dataFolder = (this.CustomDataPath != string.Empty) ?
                this.CustomDataPath : Alrinor.Scanning.ScannerEnvironment.Instance.DataFolder;


            this.SystemModuleContainer.Add(typeof (FileSystemManager));
            var fsmanager = this.SystemModuleContainer.Resolve<IFileSystemManager>();

            // The store is registered as an already-built thread-safe wrapper around a
            // ScanStoreImpl that uses the file system manager resolved just above.
            this.SystemModuleContainer.Add(new ScanStoreImplThreadSafe(new ScanStoreImpl(fsmanager)));

            // SetDataPath
            var scanStoreImpl = this.SystemModuleContainer.Resolve<IScanStoreImpl>();

            scanStoreImpl.InitDataPath(StorageLocation.InternalMemory,
                dataFolder, true);

            // The USB location is initialized only when HasUsbDevice is set, so the store then has
            // just the internal path.
            if (HasUsbDevice)
            {
                scanStoreImpl.InitDataPath(StorageLocation.ExternalUsb,
                    ScannerEnvironment.Instance.UsbDataFolder, true);
            }

            this.SystemModuleContainer.Add(typeof(ScanStoreService));
            this.SystemModuleContainer.Add(typeof(ControlScanStoreService));
        }

        protected override void RunSystem()
        {
            // The handler is attached before base.RunSystem so that restarts initiated while the
            // system runs reach RestartRequested.
            var powerManagement = this.SystemModuleContainer.Resolve<IPowerManagement>();
            powerManagement.RestartInitiated += HandleRestartInitiated;
            base.RunSystem();
        }

		private void HandleRestartInitiated()
		{
			// With no subscribers, a restart notification is simply dropped.
			if (this.RestartRequested != null)
			{
				this.RestartRequested();
			}
		}
    }
}
