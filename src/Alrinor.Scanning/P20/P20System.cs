/*
 * Builds and runs the scanner's module graph. Create fills a SystemModuleContainer in a fixed
 * order (debug manager, scan store services, hardware layer, scan and sensor services, service
 * hosts, Thrift, UDP discovery), and later steps resolve modules that earlier steps registered, so
 * that order carries real dependencies. Run then blocks its caller: it waits for ScanControl to
 * report system info, releases WaitForSystemRunning callers, and sleeps until power management
 * signals a shutdown or restart. It then waits out ScanControl's shutdown, disposes hosts and
 * controls, asks ProcMan or the base board to act, and disposes the container.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Timers;
using System.Xml;
using System.Xml.Serialization;
using Alrinor.Scanning.ApplicationControl;
using Alrinor.Scanning.AssemblyControl;
using Alrinor.Scanning.BackendAdapter;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.P20.ExtCam;
using Alrinor.Scanning.P20.Kinematic;
using Alrinor.Scanning.P20.LicenseManagement;
using Alrinor.Scanning.P20.Lancero;
using Alrinor.Scanning.P20.Display;
using Alrinor.Scanning.P20.Sensor;
using Alrinor.Scanning.ScanControl;
using Thrift.Rpc;
using Alrinor.Scanning.Algorithm;
using Alrinor.Scanning.ScanControl.Executors;
using EventService = Alrinor.Scanning.Measurement.EventService;
using InvalidOperationException = System.InvalidOperationException;
using StorageLocation = Alrinor.Scanning.Data.StorageLocation;

namespace Alrinor.Scanning.P20
{
    public class P20System
    {
        #region Private fields
        /// <summary>
        /// One-shot signal that both power management handlers set; RunSystem waits on it and it is
        /// never reset, so it is only good for one run.
        /// </summary>
        private readonly ManualResetEvent _shutDownEvent = new ManualResetEvent(false);
        /// <summary>
        /// Set by RunSystem once startup is logged and reset as soon as shutdown begins;
        /// WaitForSystemRunning blocks on it.
        /// </summary>
        private readonly ManualResetEvent _systemIsUp = new ManualResetEvent(false);
        #endregion

        #region Public properties
        /// <summary>
        /// Static, so every P20System instance and every Create step writes to the same "SYSTEM"
        /// trace source.
        /// </summary>
        public static TraceSource _tracer = new TraceSource("SYSTEM");

        /// <summary>
        /// Read only when CreateBaseBoard runs, so a new value must be set before Create() is
        /// called; the same holds for the other COM port and flag properties.
        /// </summary>
        public int BaseBoardComPort { get; set; }

        public int SensorBoardComPort { get; set; }

        public int BluetoothComPort { get; set; }

        public bool SensorBoardStreamDump { get; set; }

        public bool SensorBoardCorruptImageDump { get; set; }

        public bool SaveExtCamOriData { get; set; }

        public bool SaveIntCamRawImage { get; set; }

        public bool LogVCamHdrImage { get; set; }

        public bool RemoteApi { get; set; }
        
        /// <summary>
        /// Only assigned by Create(); every Create step and RunSystem assume it is already set, so
        /// calling them before Create() fails.
        /// </summary>
        public SystemModuleContainer SystemModuleContainer { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Defaults are COM1 for the base board, COM2 for the sensor board and COM7 for Bluetooth;
        /// callers can overwrite them between construction and Create().
        /// </summary>
        public P20System()
        {
            this.BaseBoardComPort = 1;
            this.SensorBoardComPort = 2;

            //BluetoothComPort: This port is used for communication with the application on the handheld device.
            this.BluetoothComPort = 7;
        }
        #endregion


        #region Create

        /// <summary>
        /// Must run before CreateServicesHosts, which resolves ScanStoreService and
        /// ControlScanStoreService to add them to the binary RPC host.
        /// </summary>
        protected virtual void CreateScanStoreServices()
        {
            P20System._tracer.TraceInformation("Creating ScanStore services");

            SystemModuleContainer.Add(typeof(FileSystemManager));
            // The file system manager is resolved right after registration because ScanStoreImpl
            // takes it as a constructor argument.
            var fileSystemManager = SystemModuleContainer.Resolve<IFileSystemManager>();

            SystemModuleContainer.Add(new ScanStoreImplThreadSafe(new ScanStoreImpl(fileSystemManager))); // impl must be thread safe because it's shared between the two svc

            // Both storage locations are set up before the two services are registered, so the
            // services find the data paths already initialised.
            SystemModuleContainer.Resolve<IScanStoreImpl>().InitDataPath(StorageLocation.InternalMemory, ScannerEnvironment.Instance.DataFolder, true);
            SystemModuleContainer.Resolve<IScanStoreImpl>().InitDataPath(StorageLocation.ExternalUsb, ScannerEnvironment.Instance.UsbDataFolder, true);

            SystemModuleContainer.Add(typeof(ScanStoreService));
            SystemModuleContainer.Add(typeof(ControlScanStoreService));
        }

        /// <summary>
        /// The order of these calls matters beyond the comments below: CreateAlgorithms registers
        /// the IPointKinModule that CreateSensorBoard resolves, and CreateLicenseManagement
        /// resolves the base board and ProcMan, so it must follow CreateBaseBoard and CreateProcMan
        /// and precede the sensor board and internal camera, which hook into license management.
        /// </summary>
        protected void CreateHWLayer()
        {
            P20System._tracer.TraceInformation("Creating HW Layers");
            this.CreateProcMan();  //This should always be the first module in this line since other modules are dependant on it! 

            SystemModuleContainer.Add(typeof(P20TimeBase));

            this.CreateAlgorithms();

            this.CreateBaseBoard();

            this.CreateLicenseManagement();    // must be done before power management to get the scanner type in power management

            this.CreatePowerManagement();

            this.CreateSensorBoard();

            this.CreateInternalCamera();

            this.CreateExternalCamera();

            this.CreateLaserPlumet();

            this.CreateUpsideDownDetector();

            this.CreateWifi();   //Wifi should be created before bluetooth, because bluetooth needs some information from wifi

            this.CreateBluetooth();

            this.CreateUdpGpsModule();

            this.CreateWarmUpModules();

            this.CreateWakeUpManager();

            // init display control with constant values as parameters
            // if some parameters are changing during system running a DisplayControlService should be created
            this.CreateDisplayControl();

            // don't change the order of Sensorcontrol & TouchPanel, the display needs to be active before 
            // laserpointer can be switched on (timeouts during initialization of sensorcontrol) 
            SystemModuleContainer.Add(typeof(P20SensorControl));
            // Initialize runs right after registration, which is why CreateDisplayControl has to
            // come before this point.
            P20SensorControl sensorControl = SystemModuleContainer.Resolve<P20SensorControl>();
            sensorControl.Initialize();
            sensorControl.LogVCamHdrImage(this.LogVCamHdrImage);

            this.CreateTouchPanel();

            // Registered last, after every hardware module above exists.
            SystemModuleContainer.Add(typeof(AssemblyControl.AssemblyControl));
        }

        protected virtual void CreateProcMan()
        {
            P20System._tracer.TraceInformation("Connect To ProcMan");
            // Registered as an instance because it comes from the factory instead of being built
            // by the container.
            IProcMan procManMK6 = ProcmanFactory.Create();
            SystemModuleContainer.Add(procManMK6);
        }

        protected virtual void CreateBaseBoard()
        {
            P20System._tracer.TraceInformation("Creating Baseboard on COM{0}", this.BaseBoardComPort);

            // Registered as an instance because the constructor needs the configured COM port.
            SystemModuleContainer.Add(new BaseBoard(this.BaseBoardComPort));  //com port for base board: 1 
            SystemModuleContainer.Add(typeof(UserInterface));

            SystemModuleContainer.Add(typeof (Accelerometer));
        }

        protected virtual void CreatePowerManagement()
        {
            P20System._tracer.TraceInformation("Creating PowerManagement");
            // Resolves the license manager registered by CreateLicenseManagement; this is the
            // dependency behind the ordering comment in CreateHWLayer.
            var licenseManager = SystemModuleContainer.Resolve<ILicenseManager>();

            // Picks the power management class from the licensed scanner type; for example
            // SCAN_OFFICE_MK2_EDM gets P20PowerManagement and SCAN_OFFICE_MS04 gets
            // P30PowerManagement.
            switch (licenseManager.ScannerType)
            {
                case ScannerType.SCAN_OFFICE_MK1_EDM:
                case ScannerType.SCAN_OFFICE_MK1_HDS:
                case ScannerType.SCAN_OFFICE_MK2_EDM:
                case ScannerType.SCAN_OFFICE_RR4_DUAL_CAM:
                    SystemModuleContainer.Add(typeof (P20PowerManagement));
                    break;

                case ScannerType.SCAN_OFFICE_MM_EDM:
                case ScannerType.SCAN_OFFICE_MM_HDS:
                case ScannerType.SCAN_OFFICE_MS02:
                case ScannerType.SCAN_OFFICE_MS04:
                case ScannerType.SCAN_OFFICE_MS05: // Orasis
                case ScannerType.SCAN_OFFICE_MS06: // Orasis
                case ScannerType.SCANNER_OF_FUTURE:
                    SystemModuleContainer.Add(typeof (P30PowerManagement));
                    break;

                // Types not listed fall back to detecting the hardware the process runs on; if
                // neither known scanner is detected, startup stops with an exception that
                // propagates out of Create().
                default:
                    if (EnvironmentHelper.RunsOnRoadrunnerScanner)
                    {
                            SystemModuleContainer.Add(typeof(P20PowerManagement));
                    }
                    else if (EnvironmentHelper.RunsOnMarvinScanner)
                    {
                            SystemModuleContainer.Add(typeof(P30PowerManagement));
                    }
                    else
                    {
                        throw new InvalidOperationException("Unknown scanner hardware");
                    }
                    break;
            }
        }

        /// <summary>
        /// Depends on LicenseManagementThreadSafe and on the IPointKinModule from CreateAlgorithms,
        /// both registered earlier in CreateHWLayer.
        /// </summary>
        protected virtual void CreateSensorBoard()
        {
            P20System._tracer.TraceInformation("Creating Sensorboard");
            P20System._tracer.TraceInformation("Creating Sensorboard on COM{0}", this.SensorBoardComPort);

            SystemModuleContainer.Add(typeof(LanceroDriver));  //Lancero has to be created before Sensor
            // Registered as an instance because the constructor takes the sensor board COM port.
            SystemModuleContainer.Add(new PxxGeoCom(this.SensorBoardComPort));  //com port for sensor board: 2
            SystemModuleContainer.Add(typeof(P20Sensor));
            SystemModuleContainer.Add(typeof(P20SensorStream));

            P20Sensor sensorBoard = SystemModuleContainer.Resolve<P20Sensor>();
            LicenseManagementThreadSafe licenseManagement = SystemModuleContainer.Resolve<LicenseManagementThreadSafe>();
            // Attached before Open(), so an AngleRingBoardTypesAvailable notification raised while
            // opening still reaches license management.
            sensorBoard.AngleRingBoardTypesAvailable += licenseManagement.AngleRingBoardTypeAvailableEventHandler;
            sensorBoard.Open();
            // The dump overrides are applied after Open() from the flags set on this object before
            // Create().
            sensorBoard.OverrideDumpUSB(this.SensorBoardStreamDump);
            sensorBoard.OverrideDumpImage(this.SensorBoardCorruptImageDump);

            SystemModuleContainer.Add(typeof(AngleSensor));
            SystemModuleContainer.Add(typeof(TemperatureSensor));
            SystemModuleContainer.Add(typeof(TemperatureManagement));
            SystemModuleContainer.Add(typeof(TiltSensor));
            SystemModuleContainer.Add(typeof(MotorControl));
            SystemModuleContainer.Add(typeof(PpsControl));

            var kin = SystemModuleContainer.Resolve<IPointKinModule>();
            var temperatureSensor = SystemModuleContainer.Resolve<TemperatureSensor>();
            // Every turret temperature change is forwarded to the kinematic module for the
            // lifetime of the system; the handler is never removed.
            temperatureSensor.TurretTemperature.ValueChanged += (_, newVal) => kin.ChangeTemperature(newVal);
        }

        protected virtual void CreateTouchPanel()
        {
            P20System._tracer.TraceInformation("Creating Touch Panel");
            SystemModuleContainer.Add(typeof(P20TouchPanel));
 
        }

        protected virtual void CreateUpsideDownDetector()
        {
            P20System._tracer.TraceInformation("Creating UpsideDownDetector");
        }

        protected virtual void CreateExternalCamera()
        {
            P20System._tracer.TraceInformation("Creating External Camera");

            SystemModuleContainer.Add(typeof(CanonExtCameraJalvonor));

            SystemModuleContainer.Add(typeof (ExtCamera));
        }

        protected virtual void CreateInternalCamera()
        {
            P20System._tracer.TraceInformation("Creating Internal Camera");
            SystemModuleContainer.Add(typeof(Alrinor.Scanning.Hardware.VectorCameraDriver));

            // Resolved through the IVectorCamera interface, which the registered
            // VectorCameraDriver serves.
            var vectorCamera = SystemModuleContainer.Resolve<Alrinor.Scanning.Hardware.IVectorCamera>();
            var licenseManagement = SystemModuleContainer.Resolve<LicenseManagementThreadSafe>();
            // As with the sensor board, the type notification is hooked up before Initialize so
            // license management sees it.
            vectorCamera.VectorCameraTypeAvailable += licenseManagement.VectorCameraTypeAvailableEventHandler;
            vectorCamera.Initialize(false);   // false means dont create -ctrl !!

            // The image grabber is registered only after the camera is initialised.
            SystemModuleContainer.Add(typeof (P20ImageGrabber));
        }

        protected virtual void CreateWifi()
        {
            P20System._tracer.TraceInformation("Creating Wifi");
            this.SystemModuleContainer.Add(typeof(WifiManager));

            WifiManager wifiManager = this.SystemModuleContainer.Resolve<WifiManager>();
            // Initialised immediately so CreateBluetooth, which runs next, can rely on a ready
            // Wifi manager.
            wifiManager.Initialize();
        }

        protected virtual void CreateBluetooth()
        {
            P20System._tracer.TraceInformation("Creating Bluetooth on COM{0}", this.BluetoothComPort);
            this.SystemModuleContainer.Add(typeof(PXXBluetoothManager));
            var bluetoothManager = this.SystemModuleContainer.Resolve<PXXBluetoothManager>();
            // The COM port is passed at initialisation time, not through the constructor.
            bluetoothManager.Initialize(this.BluetoothComPort);
        }

        protected virtual void CreateLicenseManagement()
        {
            P20System._tracer.TraceInformation("Creating License Management");
            //we should use internal/host version as program in Common, because it is only a frame (no HW-access       
            IP20BaseBoard baseBoard = SystemModuleContainer.Resolve<IP20BaseBoard>();
            IProcMan procMan = SystemModuleContainer.Resolve<IProcMan>();

            // The inner LicenseManagement is wrapped in the thread-safe decorator; the sensor
            // board and camera resolve this wrapper type by name, while power management resolves
            // it as ILicenseManager.
            SystemModuleContainer.Add(new LicenseManagementThreadSafe(new LicenseManagement.LicenseManagement(baseBoard, procMan)));
        }

        protected virtual void CreateLaserPlumet()
        {
            P20System._tracer.TraceInformation("Creating LaserPlumet");
            this.SystemModuleContainer.Add(typeof(LaserPlummet));
        }

        /// <summary>
        /// Only traces the calibration state of each kinematic parameter group; groups in state
        /// NoCal are not logged at all.
        /// </summary>
        private void CreateAngleHeadLHAdjust(KinParams kinParams) // called by CreateAlgorithms()
        {
            bool isProductionType = false;

            ILicenseManager licenseManager = this.SystemModuleContainer.Resolve<ILicenseManager>();

            // If Resolve yields null, isProductionType stays false and the lines below are traced
            // at Warning level.
            if(licenseManager != null)
            {
                isProductionType = FeatureTableHelper.Get(licenseManager.ScannerType).IsProductionType;
            }

            // warnings in check&Adjust are only reported on deployment type scanner

            TraceEventType TraceLevel = isProductionType ? TraceEventType.Information : TraceEventType.Warning;

            // True only when OP1 equals the literal exactly, since double.Epsilon is the smallest
            // positive double; any nonzero difference makes it false.
            bool isDefaultX = Math.Abs(971.4451 - kinParams.OP1) < double.Epsilon;
            bool isDefaultZ = Math.Abs(905.0239 - kinParams.OP2) < double.Epsilon;

            if (kinParams.kinAngValid != KinParamsState.NoCal)
                P20System._tracer.TraceEvent(TraceLevel, 0, "KinParams: Angle             - {0}", kinParams.kinAngValid);

            if (kinParams.kinOffValid != KinParamsState.NoCal)
                P20System._tracer.TraceEvent(TraceLevel, 0, "KinParams: Offset            - {0}", kinParams.kinOffValid);

            if (kinParams.rangeValid != KinParamsState.NoCal)
                P20System._tracer.TraceEvent(TraceLevel, 0, "KinParams: Range             - {0}", kinParams.rangeValid);

            if (kinParams.incValid != KinParamsState.NoCal)
                P20System._tracer.TraceEvent(TraceLevel, 0, "KinParams: Incline           - {0}", kinParams.incValid);

            if (kinParams.camValid != KinParamsState.NoCal)
                P20System._tracer.TraceEvent(TraceLevel, 0, "KinParams: Camera            - {0}", kinParams.camValid);


            // The pinhole state is logged at TraceLevel as ValidCal only when it is ValidCal and
            // both OP values match the literals; otherwise, if camera calibration exists, the real
            // pinhole state is logged at Information level.
            if (kinParams.pinholeCamProjectionValid == KinParamsState.ValidCal && isDefaultX && isDefaultZ)
                P20System._tracer.TraceEvent(TraceLevel, 0, "KinParams: Camera pinhole    - {0}", KinParamsState.ValidCal);
            else if (kinParams.camValid != KinParamsState.NoCal)
                P20System._tracer.TraceEvent(TraceEventType.Information, 0, "KinParams: Camera pinhole    - {0}", kinParams.pinholeCamProjectionValid);

            if (kinParams.ImageDisplacementVectorsValid != KinParamsState.NoCal)
                P20System._tracer.TraceEvent(TraceLevel, 0, "KinParams: Camera distortion - {0}", kinParams.ImageDisplacementVectorsValid);
        }

        protected virtual void CreateAlgorithms()
        {
            P20System._tracer.TraceInformation("Creating Algorithms");

            string machineConfigAngleHeadLHAdjust = Path.Combine(ScannerEnvironment.Instance.UserMachineConfigFolder, "kinParams.bin");
            // The user config copy takes precedence; the factory kinParams.bin is used only when
            // no user copy exists.
            string machineConfig = File.Exists(machineConfigAngleHeadLHAdjust) ? machineConfigAngleHeadLHAdjust : Path.Combine(ScannerEnvironment.Instance.FactoryMachineConfigFolder, "kinParams.bin");   

            var kpar = KinParams.ReadParamsFromFile(machineConfig);

            CreateAngleHeadLHAdjust(kpar);

            // Stays null if the file is missing or fails to load; the kinematic module then gets
            // an empty collection instead.
            ExtCamParamsCollection extCamParams = null;
            string extCamFileName = Path.Combine(ScannerEnvironment.Instance.UserMachineConfigFolder, "extCamParams.xml");
            if (File.Exists(extCamFileName))
            {
                try
                {
                    using(FileStream inStream = File.OpenRead(extCamFileName))
                    {
                        extCamParams = ExtCamParamsCollection.Load(inStream);
                    }
                }
                catch(XmlException xmlError)
                {
                    _tracer.TraceException(string.Format("XML Error Could not read\n{0}", extCamFileName), xmlError);
                }
                catch(Exception e)
                {
                    _tracer.TraceException(string.Format("Error Could not read\n{0}", extCamFileName), e);
                }
            }

			SystemModuleContainer.Add(new P20KinModuleThreadSafe(new OptimizedP20KinModule()));
			// Resolved through IPointKinModule, the interface that CreateSensorBoard later uses
			// for temperature updates.
			var kin = SystemModuleContainer.Resolve<IPointKinModule>();
			kin.CorrectionParameters = kpar;
            kin.ExtCamParams = extCamParams ?? new ExtCamParamsCollection();

            SystemModuleContainer.Add(typeof(Alrinor.Scanning.Algorithm.TargetFitModule.TargetFitModule));
            SystemModuleContainer.Add(typeof(Alrinor.Scanning.Algorithm.SetupModule.SetupCalculator));
            SystemModuleContainer.Add(typeof(Alrinor.Scanning.Algorithm.CheckAndAdjust.CheckAndAdjustCalculator));
            SystemModuleContainer.Add(typeof(Alrinor.Scanning.Algorithm.ImageFitModule.ImageFitter));
        }

        /// <summary>
        /// Runs after CreateHWLayer because these controls and services sit on top of the hardware
        /// modules already in the container.
        /// </summary>
        protected virtual void CreateScanSensorServices()
        {
            P20System._tracer.TraceInformation("Creating ScanSensor services");

            SystemModuleContainer.Add(typeof(ExecutorFactory));
            SystemModuleContainer.Add(typeof(ScanControl.ScanControl));
            SystemModuleContainer.Add(typeof(ScanControlService));
            SystemModuleContainer.Add(typeof(TransactionalStore));
            SystemModuleContainer.Add(typeof(SystemControl));
            SystemModuleContainer.Add(typeof(MeasurementControl));
            SystemModuleContainer.Add(typeof(StoreControl));
            //EventService
            SystemModuleContainer.Add(typeof (EventService));
            //AssemblyControl service
            SystemModuleContainer.Add(typeof (P20AssemblySensorControl));
            SystemModuleContainer.Add(typeof (AssemblyControlService));
        }

        /// <summary>
        /// Empty hook that Create calls between the sensor services and the service hosts, so a
        /// derived class can register more services that the hosts can see.
        /// </summary>
        protected virtual void CreateExtraServices()
        {
        }

        protected virtual void CreateServicesHosts()
        {
            P20System._tracer.TraceInformation("Creating & Starting Service hosts");

            SystemModuleContainer.Add(typeof(ScanControlServiceHost));
            SystemModuleContainer.Add(typeof(ScanStoreServiceHost));

            SystemModuleContainer.Add(typeof(BinaryRpcServiceHost));
            // The host is started before the services are added, so it already listens while
            // ControlScanStoreService and ScanStoreService are being attached.
            var binaryRpcServiceHost = SystemModuleContainer.Resolve<BinaryRpcServiceHost>();
            // The port in this trace is a separate literal from the one passed to Start; both must
            // be changed together.
            P20System._tracer.TraceInformation("Starting BinaryRPC service at port {0}", 10001);
            binaryRpcServiceHost.Start(10001);

            var controlScanStoreService = SystemModuleContainer.Resolve<ControlScanStoreService>();
            binaryRpcServiceHost.AddService(controlScanStoreService);

            var scanStoreService = SystemModuleContainer.Resolve<ScanStoreService>();
            binaryRpcServiceHost.AddService(scanStoreService);

            SystemModuleContainer.Add(typeof (EventServiceHost));
            SystemModuleContainer.Add(typeof (AssemblyControlServiceHost));
        }

        private void CreateThriftServices()
        {
            // When neither condition holds, ThriftServerRPC is never registered, which is why
            // RunSystem checks it for null before disposing.
            if (true == EnvironmentHelper.RunsOnScanner || true == this.RemoteApi)
            {
                P20System._tracer.TraceInformation("Creating & Starting Thrift Services");
                SystemModuleContainer.Add(typeof(ThriftServerRPC));

                var controladapter = SystemModuleContainer.Resolve<ThriftServerRPC>();
                controladapter.StartServer(19090);
            }
        }

        protected virtual void PostStartUp()
        {
        }

        protected void StartDiscovery()
        {
            P20System._tracer.TraceInformation("Starting UDP Discovery");

            SystemModuleContainer.Add(typeof(UDPDiscoveryServer));
            var scanControl = SystemModuleContainer.Resolve<ScanControl.ScanControl>();
            var server = SystemModuleContainer.Resolve<UDPDiscoveryServer>();
            // Hands the discovery server the system info that ScanControl returns at this moment,
            // together with UDP port 51778.
            server.Start(51778, scanControl.GetSystemInfo());
        }

        /// <summary>
        /// Blocks until RunSystem has logged the system information; once shutdown begins the event
        /// is reset, so a later call waits until it is set again.
        /// </summary>
        public void WaitForSystemRunning()
        {
            _systemIsUp.WaitOne();
        }

        /// <summary>
        /// Runs on the caller's thread and returns only after the whole system is shut down and the
        /// container disposed.
        /// </summary>
        protected virtual void RunSystem()
        {
            var scanControl = SystemModuleContainer.Resolve<ScanControl.ScanControl>();

            // wait for scan control service to be started
            while (null == scanControl.GetSystemInfo())
            {
                // Polls every 100 ms with no timeout, so startup hangs here as long as ScanControl
                // returns null.
                Thread.Sleep(100);
            }

            TraceBlock.Start("--- System Information ---");
            SystemInfo systemInfo = scanControl.GetSystemInfo();
            Features systemFeatures = scanControl.Features;

            P20System._tracer.TraceInformation("Instr Type:       {0}", systemInfo.InstrumentType);
            P20System._tracer.TraceInformation("Serial No:        {0}", systemInfo.SerialNr);
            P20System._tracer.TraceInformation("Equipm No:        {0}", systemInfo.EquipmentNr);
            P20System._tracer.TraceInformation("Firmware:         {0}", systemInfo.FirmwareNr);
            P20System._tracer.TraceInformation("Maint End:        {0}", systemInfo.MaintainanceEnd);
            P20System._tracer.TraceInformation("IR-FilterV2:      {0}", systemFeatures.HasCameraFilterV2 ? "Yes" : "No");
            P20System._tracer.TraceInformation("MetalCoatedPrism: {0}", systemFeatures.HasMetalCoatedPrism ? "Yes" : "No");
            P20System._tracer.TraceInformation("Baseboard3:       {0}", systemFeatures.HasBaseboard3 ? "Yes" : "No");
            P20System._tracer.TraceInformation("EpcRingBoard:     {0}", systemFeatures.HasEpcRingBoard ? "Yes" : "No");
            P20System._tracer.TraceInformation("Total RAM:        {0:F1} GB", systemFeatures.TotalPhysicalMemoryInGB);
            TraceBlock.End();

            var powerManagement = SystemModuleContainer.Resolve<IPowerManagement>();
            // Both notifications set the same shutdown event; whether to power off or restart is
            // decided later in PowerManagementSyncRequest from the pending flags.
            powerManagement.ShutDownInitiated += this.OnSystemShutDownInitiated;
            powerManagement.RestartInitiated += this.OnSystemRestartInitiated;

            _tracer.TraceInformation("Systems is up");

            _systemIsUp.Set();
            _shutDownEvent.WaitOne();   // Wait for system shutdown
            _systemIsUp.Reset();

            P20System._tracer.TraceInformation("System shut down requested");
            // These modules are resolved before anything is disposed because
            // PowerManagementSyncRequest needs them after the hosts and controls are gone.
            var userInterface = SystemModuleContainer.Resolve<UserInterface>();
            var procMan = SystemModuleContainer.Resolve<IProcMan>();
            var baseBoard = SystemModuleContainer.Resolve<IP20BaseBoard>();

            Thread.Sleep(TimeSpan.FromSeconds(3));

            P20System._tracer.TraceInformation("System is shutting down");
            long ctrlState;

            // wait while the system shuts down
            while (scanControl.GetState(out ctrlState).CheckFlag(ScanControlState.ShutDownInProgress))
            {
                // Memory usage is traced only on the passes where DebugHelper.RepeatAction returns
                // true, not every 250 ms.
                if (DebugHelper.RepeatAction())
                {
                    P20System._tracer.TraceInformation(DebugHelper.GetMemUsageInfo());
                }
                Thread.Sleep(250);
            }

            // Disposal order: scan control host, scan control, scan store host, discovery, binary
            // RPC, Thrift if registered, then system control.
            var scanControlServiceHost = SystemModuleContainer.Resolve<ScanControlServiceHost>();
            scanControlServiceHost.Dispose();

            scanControl.Dispose();

            var scanStoreServiceHost = SystemModuleContainer.Resolve<ScanStoreServiceHost>();
            scanStoreServiceHost.Dispose();

            var udpDiscoveryServer = SystemModuleContainer.Resolve<UDPDiscoveryServer>();
            udpDiscoveryServer.Dispose();

            var binaryRpcServiceHost = SystemModuleContainer.Resolve<BinaryRpcServiceHost>();
            binaryRpcServiceHost.Dispose();

            var thriftServer = this.SystemModuleContainer.Resolve<ThriftServerRPC>();
            if (null != thriftServer)
            {
                thriftServer.Dispose();
            }

            var systemController = this.SystemModuleContainer.Resolve<SystemControl>();
            systemController.Dispose();

            P20System._tracer.TraceInformation("System is down");

            // Called after all hosts are down and before the container is disposed, so ProcMan and
            // the base board are still usable.
            PowerManagementSyncRequest(powerManagement, userInterface, procMan, baseBoard);

            // block the final call into the unmanaged code by doing this call in managed code
            this.SystemModuleContainer.Dispose();
        }

        /// <summary>
        /// Shutdown takes precedence: when it is pending, the method returns without looking at the
        /// restart flag; with neither flag set it does nothing.
        /// </summary>
        private void PowerManagementSyncRequest(IPowerManagement powerManagement, UserInterface userInterface, IProcMan procMan, IP20BaseBoard baseBoard)
        {
            if (powerManagement.ShutDownRequestPending)
            {
                userInterface.ShutdownBeep();

                try
                {
                    P20System._tracer.TraceInformation("Request Procman to initiate system shutdown");
                    procMan.ShutdownSystem();
                }
                catch (Exception e)
                {
                    // ProcMan connection is broken in simulation mode
                    _tracer.TraceException(e);

                    P20System._tracer.TraceInformation("Hard shutdown through Baseboard");
                    // The base board hard shutdown is the fallback whenever the ProcMan call
                    // throws.
                    baseBoard.HardSystemShutDown = true;
                }
                return;
            }

            if (powerManagement.RestartRequestPending)
            {
                userInterface.ShutdownBeep();

                try
                {
                    P20System._tracer.TraceInformation("Request Procman to initiate restart applications");
                    procMan.RestartSystem();
                }
                catch (Exception e)
                {
                    // ProcMan connection is broken in simulation mode
                    _tracer.TraceException(e);

                    P20System._tracer.TraceInformation("Hard shutdown through Baseboard");
                    // Even for a restart request, a failing ProcMan call ends in a hard shutdown
                    // through the base board instead of a restart.
                    baseBoard.HardSystemShutDown = true;
                }
            }
        }

        /// <summary>
        /// Created first in Create() so later modules find the debug properties already set.
        /// </summary>
        private void CreateDebugManager()
        {
            SystemModuleContainer.Add(typeof(DebugManager));
            var debugManager = SystemModuleContainer.Resolve<DebugManager>();
            // The flags are stored as the strings "True" or "False" produced by bool.ToString().
            debugManager.Properties[DebugManager.DebugProperties.SaveOriginalCanonImage] = this.SaveExtCamOriData.ToString();
            debugManager.Properties[DebugManager.DebugProperties.SaveOriginalVectronixImage] = this.SaveIntCamRawImage.ToString(); // SaveIntCamRawImage
        }

        /// <summary>
        /// Must be called once before Run(); it replaces any previous container without disposing
        /// it.
        /// </summary>
        public void Create()
        {
            this.SystemModuleContainer = new SystemModuleContainer();

            this.CreateDebugManager();

            this.CreateScanStoreServices();

            P20System._tracer.TraceInformation("WinImage version: {0}", ScannerEnvironment.Instance.WinImageVersion);
            P20System._tracer.TraceInformation("Sbc version: {0}", ScannerEnvironment.Instance.SbcVersion);

            this.CreateHWLayer();

            this.CreateScanSensorServices();

            this.CreateExtraServices();
            this.CreateServicesHosts();

            // Runs after CreateServicesHosts, so the RPC hosts are already up when Thrift starts
            // on port 19090.
            CreateThriftServices();

            // Registers discovery last among the services, once ScanControl exists to supply the
            // system info.
            this.StartDiscovery();

            MemoryHelper.CheckMemory(false, 0);

            // Empty hook called at the very end of Create, after discovery has started.
            this.PostStartUp();
        }

        private void CreateTcpGpsModule()
        {
            P20System._tracer.TraceInformation("Starting TCP/GPS server");
            this.SystemModuleContainer.Add(typeof(TcpGpsServer));
            var tcpGpsServer = this.SystemModuleContainer.Resolve<TcpGpsServer>();
            P20System._tracer.TraceInformation("TCP/GPS server is active: {0}", tcpGpsServer.IsActivated);
        }

        private void CreateUdpGpsModule()
        {
            P20System._tracer.TraceInformation("Starting UDP/GPS server");
            this.SystemModuleContainer.Add(typeof(UdpGpsServer));
            var udpGpsServer = this.SystemModuleContainer.Resolve<UdpGpsServer>();
            // Logs whether the UDP GPS server reports itself active; startup continues either way.
            P20System._tracer.TraceInformation("UDP/GPS server is active: {0}", udpGpsServer.IsActivated);
        }

        /// <summary>
        /// Called from CreateHWLayer after the sensor board, cameras and radios have been created.
        /// </summary>
        protected virtual void CreateWarmUpModules()
        {
            P20System._tracer.TraceInformation("Creating WarmUp modules");
            this.SystemModuleContainer.Add(typeof(ScanControl.WarmUp));
            this.SystemModuleContainer.Add(typeof(WarmUpControl));
        }

        protected virtual void CreateWakeUpManager()
        {
            P20System._tracer.TraceInformation("Creating WakeUp manager");
            this.SystemModuleContainer.Add(typeof(WakeUpManager));
        }

        protected virtual void CreateDisplayControl()
        {
            P20System._tracer.TraceInformation("Creating Display control");
            this.SystemModuleContainer.Add(typeof(DisplayControl));
        }
        #endregion

        #region Run/Close

        /// <summary>
        /// Blocking call; see RunSystem for the shutdown sequence it runs before returning.
        /// </summary>
        public void Run()
        {
            this.RunSystem();
        }

        /// <summary>
        /// May be raised on another thread; setting the event is all it does, and RunSystem carries
        /// out the shutdown.
        /// </summary>
        private void OnSystemShutDownInitiated()
        {
            _shutDownEvent.Set(); //Set the shutdown event to start the system shut down processes!
        }

        /// <summary>
        /// Same as the shutdown handler; RunSystem tells the two apart through
        /// RestartRequestPending.
        /// </summary>
        private void OnSystemRestartInitiated()
        {
            _shutDownEvent.Set(); //Set the shutdown event to start the system shut down processes!
        }
        #endregion

    }
}
