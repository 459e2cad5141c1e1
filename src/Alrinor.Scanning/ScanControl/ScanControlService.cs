namespace Alrinor.Scanning.ScanControl
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Alrinor.Scanning;
    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.Hardware;
    using Alrinor.Scanning.Measurement;

    using Setup = Alrinor.Scanning.Data.Setup;
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    using System.ServiceModel;

    /// <summary>
    /// Service front end of the scan control.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class ScanControlService : ServiceTraceBase, IScanControl, IScanControlEvents, IScanControlHttp
    {
        #region Private fields

        private readonly ScanControl scanControl;
        private readonly IPowerManagement power;
        private readonly IPointKinModule kinModule;
        private readonly ITiltSensor tiltSensor;
        private readonly ISensor sensor;

        private static int postfix = 0;

        #endregion

        #region Properties

        private IControlScanStore LocalControlScanStore
        {
            get;
            set;
        }

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ScanControlService" /> class.
        /// </summary>
        /// <param name="scanControl">The scan control instance.</param>
        /// <param name="localControlScanStore">The local control scan store.</param>
        public ScanControlService(ScanControl scanControl, IControlScanStore localControlScanStore, IPowerManagement power, IPointKinModule kinModule, ITiltSensor tiltSensor, ISensor sensor)
        {
            this.scanControl = scanControl;
            this.LocalControlScanStore = localControlScanStore;
            this.power = power;
            this.kinModule = kinModule;
            this.tiltSensor = tiltSensor;
            this.sensor = sensor;

            if (this.scanControl == null)
            {
                throw new ArgumentNullException("scanControl");
            }

            if(LocalControlScanStore == null)
            {
                throw new ArgumentNullException("localControlScanStore");
            }

            this.InitializeEvents();
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="ScanControlService" /> class.
        /// </summary>
        ~ScanControlService()
        {
            this.UnInitializeEvents();
        }

        #endregion

        #region IScanManager implementation

        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <param name="timeStamp">The time stamp.</param>
        /// <returns>The state.</returns>
        public ScanControlState GetState(out long timeStamp)
        {
            try
            {
                return this.scanControl.GetState(out timeStamp);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the scanner features.
        /// </summary>
        /// <returns>The features.</returns>
        public Features GetFeatures()
        {
            try
            {
                return this.scanControl.Features;
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the kinematic parameters.
        /// </summary>
        /// <returns>The kinematic parameters.</returns>
        public KinematicParameters GetKinematicParameters()
        {
            return this.scanControl.GetKinematicParameters();
        }
        
        /// <summary>
        /// Gets and returns the check and adjust parameters.
        /// </summary>
        /// <returns>
        /// The check and adjust parameters to return.
        /// </returns>
        public List<CaAKinematicParameter> GetCheckAndAdjustParameters()
        {
            try
            {
                return this.scanControl.GetCheckAndAdjustParameters();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the check and adjust parameters.
        ///
        /// Stores the check and adjust parameters.
        /// </summary>
        /// <param name="parameters">
        /// The parameters to save.
        /// </param>
        public void SetCheckAndAdjustParameters(List<CaAKinematicParameter> parameters)
        {
            try
            {
                this.scanControl.SetCheckAndAdjustParameters(parameters);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Checks the check and adjust parameters.
        /// </summary>
        /// <param name="parameters">
        /// The parameters to check.
        /// </param>
        /// <returns>
        /// true if it succeeds, false if it fails.
        /// </returns>
        public bool CheckCheckAndAdjustParameters(List<CaAKinematicParameter> parameters)
        {
            try
            {
                return this.scanControl.CheckCheckAndAdjustParameters(parameters);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Deletes the options.
        /// </summary>
        public void DeleteOptions()
        {
            try
            {
                this.scanControl.DeleteOptions();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the wifi configuration.
        /// </summary>
        /// <returns>The wifi configuration.</returns>
        public WifiConfiguration GetWifiConfiguration()
        {
            try
            {
                return this.scanControl.GetWifiConfiguration();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the wifi configuration.
        /// </summary>
        /// <param name="wifiConfiguration">The wifi configuration.</param>
        public void SetWifiConfiguration(WifiConfiguration wifiConfiguration)
        {
            try
            {
                this.scanControl.SetWifiConfiguration(wifiConfiguration);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the bluetooth configuration.
        /// </summary>
        /// <returns>The bluetooth configuration.</returns>
        public BluetoothConfiguration GetBluetoothConfiguration()
        {
            try
            {
                return this.scanControl.GetBluetoothConfiguration();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the bluetooth state.
        /// </summary>
        /// <returns>The bluetooth state.</returns>
        public BluetoothState GetBluetoothState()
        {
            try
            {
                return this.scanControl.GetBluetoothState();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the bluetooth configuration.
        /// </summary>
        /// <param name="bluetoothConfiguration">The bluetooth configuration.</param>
        public void SetBluetoothConfiguration(BluetoothConfiguration bluetoothConfiguration)
        {
            try
            {
                this.scanControl.SetBluetoothConfiguration(bluetoothConfiguration);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the bluetooth device address.
        /// </summary>
        /// <returns>The bluetooth device address.</returns>
        public string GetBluetoothDeviceAddress()
        {
            try
            {
                return this.scanControl.GetBluetoothDeviceAddress();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the bluetooth version information.
        /// </summary>
        /// <returns>The bluetooth version information.</returns>
        public string GetBluetoothVersionInformation()
        {
            try
            {
                return this.scanControl.GetBluetoothVersionInformation();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the wake up info.
        /// </summary>
        /// <returns></returns>
        public WakeUpInfo GetWakeUpInfo()
        {
            try
            {
                return this.scanControl.GetWakeUpInfo();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the wake up session configuration.
        /// </summary>
        /// <returns></returns>
        public WakeUpSessionConfiguration GetWakeUpSessionConfiguration()
        {
            try
            {
                return this.scanControl.GetWakeUpSessionConfiguration();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the wake up session configuration.
        /// </summary>
        /// <param name="wakeUpSessionConfiguration">The wake up session configuration.</param>
        public void SetWakeUpSessionConfiguration(WakeUpSessionConfiguration wakeUpSessionConfiguration)
        {
            try
            {
                this.scanControl.SetWakeUpSessionConfiguration(wakeUpSessionConfiguration);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the progress.
        /// </summary>
        /// <returns></returns>
        public ScanControlProgress GetProgress()
        {
            try
            {
                return this.scanControl.GetProgress();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets one of the last 5 OverviewScans to use as live preview during scan adjustments.
        /// </summary>
        /// <returns></returns>
        public LivePreview GetLivePreview()
        {
            try
            {
                return this.scanControl.GetLivePreview();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Retrieves current software versions
        /// </summary>
        /// <returns></returns>
        public SystemInfo GetSystemInfo()
        {
            try
            {
                return this.scanControl.GetSystemInfo();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }
     
        /// <summary>
        /// Initialize a new project and set current setup
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <param name="creator">The creator.</param>
        public void InitProject(string projectName, string creator)
        {
            try
            {
                this.InitProjectAndSetCurrentSetup(this.scanControl.LocalScanStore, projectName, creator);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }
        
        /// <summary>
        /// Gets the whole ScanProfile.
        /// </summary>
        /// <returns>The ScanProfile.</returns>
        public Stream GetScanProfileSnapshot()
        {
            try
            {
                return this.scanControl.GetScanProfileSnapshot();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the detailed faulted state.
        /// </summary>
        /// <returns></returns>
        public DetailedFaultedState GetDetailedFaultedState()
        {
            try
            {
                return this.scanControl.GetDetailedFaultedState();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the power info.
        /// </summary>
        /// <returns></returns>
        public PowerInfo GetPowerInfo()
        {
            try
            {
                return this.scanControl.GetPowerInfo();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the power option configuration.
        /// </summary>
        /// <returns></returns>
        public PowerOptionConfiguration GetPowerOptionConfiguration()
        {
            try
            {
                return this.scanControl.GetPowerOptionConfiguration();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the power option configuration.
        /// </summary>
        /// <param name="powerOptionConfiguration">The power option configuration.</param>
        public void SetPowerOptionConfiguration(PowerOptionConfiguration powerOptionConfiguration)
        {
            try
            {
                this.scanControl.SetPowerOptionConfiguration(powerOptionConfiguration);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        /// <returns></returns>
        public ScannerConfiguration GetConfiguration()
        {
            try
            {
                return this.scanControl.GetConfiguration();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the configuration.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        public void SetConfiguration(ScannerConfiguration configuration)
        {
            try
            {
                this.scanControl.SetConfiguration(configuration);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the TiltCompensation setting
        /// </summary>
        /// <returns>The new setting</returns>
        public TiltCompensation GetTiltCompensation()
        {
            try
            {
                return this.scanControl.GetTiltCompensation();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the TiltCompensation to on or off
        /// </summary>
        /// <param name="tiltCompensation"></param>
        public void SetTiltCompensation(TiltCompensation tiltCompensation)
        {
            try
            {
                this.scanControl.SetTiltCompensation(tiltCompensation);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the tilt outOfRangeHandling parameters
        /// </summary>
        /// <returns>The new setting</returns>
        public OutOfRangeHandling GetTiltOutOfRangeHandling()
        {
            try
            {
                return this.scanControl.GetTiltOutOfRangeHandling();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the tilt outOfRangeHandling parameters
        /// </summary>
        /// <param name="outOfRangeHandling"></param>
        public void SetTiltOutOfRangeHandling(OutOfRangeHandling outOfRangeHandling)
        {
            try
            {
                this.scanControl.SetTiltOutOfRangeHandling(outOfRangeHandling);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Set scanner in LevelLaserPlummetViewModel view.
        /// Starts/Stops local motion planner and calculation of pixel position of the own laser dot.
        /// </summary>
        /// <param name="activate"></param>
        public void SetLevelLaserPlummetViewModelActive(bool activate)
        {
            try
            {
                this.scanControl.SetLevelLaserPlummetViewModelActive(activate);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Laser firing off ( helper function - may be changed)
        /// Beware! Do not use - should always be on.
        /// The function doesn't do anything anymore!!!!(SCC 4.4)
        /// </summary>
        public void LaserFiringOff()
        {
            
        }

        /// <summary>
        /// Get current Azimut Position.
        /// </summary>
        /// <returns>current Azimut Position</returns>
        public double GetCurrentAz()
        {
            try
            {
                return this.scanControl.GetCurrentAz();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }
        
        /// <summary>
        /// Gets the current laser direction.
        /// </summary>
        /// <returns>Tuple containing current laser direction vector and face</returns>
        public Tuple<Direction, Face> GetCurrentLaserDirection()
        {
            try
            {
                return scanControl.GetCurrentLaserDirection();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the current camera direction.
        /// </summary>
        /// <returns>Tuple containing current camera direction vector and face</returns>
        public Tuple<Direction, Face> GetCurrentCameraDirection()
        {
            try
            {
                return scanControl.GetCurrentCameraDirection();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the tilt.
        /// </summary>
        /// <returns></returns>
        public Tilt GetTilt()
        {
            try
            {
                return this.tiltSensor.Tilt.Value;
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// calculates laser direction out of given pixel position
        /// </summary>
        /// <param name="imageCenter">The direction of the image centre.</param>
        /// <param name="imageFace">The image face.</param>
        /// <param name="imageRotation">The image rotation (0 = nothing rotated, 90° = image is rotated 90° CCW)</param>
        /// <param name="imageZoom">The image zoom (1.0 = no zoom, 2.0 = 2x zoom)</param>
        /// <param name="x">The x pixel coordinate on unrotated, 1x zoomed original image (center = 0/0)</param>
        /// <param name="y">The y pixel coordinate on unrotated, 1x zoomed original image (center = 0/0)</param>
        /// <returns>direction</returns>
        public Direction PixelToLaserDirection(Direction imageCenter, Face imageFace, double imageRotation, double imageZoom, double x, double y)
        {
            try
            {
                return this.scanControl.PixelToLaserDirection(imageCenter, imageFace, imageRotation, imageZoom, x, y);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// calculates laser pixel position out of given laser position
        /// </summary>
        /// <param name="laserDirection">The laser direction.</param>
        /// <param name="imageCenter">The direction of the image centre.</param>
        /// <param name="imageFace">The image face.</param>
        /// <param name="imageRotation">The image rotation (0 = nothing rotated, 90° = image is rotated 90° CCW)</param>
        /// <param name="imageZoom">The image zoom (1.0 = no zoom, 2.0 = 2x zoom)</param>
        /// <param name="x">out - The x pixel coordinate on unrotated, 1x zoomed original image (center = 0/0)</param>
        /// <param name="y">out - The y pixel coordinate on unrotated, 1x zoomed original image (center = 0/0)</param>
        public void LaserDirectionToPixel(Direction laserDirection, Direction imageCenter, Face imageFace, double imageRotation, double imageZoom, out double x, out double y)
        {
            try
            {
                this.scanControl.LaserDirectionToPixel(laserDirection, imageCenter, imageFace, imageRotation, imageZoom, out x, out y);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// calculates camera direction out of given pixel position
        /// </summary>
        /// <param name="imageCenter">The direction of the image centre.</param>
        /// <param name="imageFace">The image face.</param>
        /// <param name="imageRotation">The image rotation (0 = nothing rotated, 90° = image is rotated 90° CCW)</param>
        /// <param name="imageZoom">The image zoom (1.0 = no zoom, 2.0 = 2x zoom)</param>
        /// <param name="x">The x pixel coordinate on unrotated, 1x zoomed original image (center = 0/0)</param>
        /// <param name="y">The y pixel coordinate on unrotated, 1x zoomed original image (center = 0/0)</param>
        /// <returns></returns>
        public Direction PixelToCameraDirection(Direction imageCenter, Face imageFace, double imageRotation, double imageZoom, double x, double y)
        {
            try
            {
                return this.scanControl.PixelToCameraDirection(imageCenter, imageFace, imageRotation, imageZoom, x, y);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }


        /// <summary>
        /// Gets the current setup.
        /// </summary>
        /// <returns>The current setup.</returns>
        public Setup GetCurrentSetup()
        {
            try
            {
                return this.scanControl.GetCurrentSetup();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the current setup.
        /// </summary>
        /// <param name="setup">The setup.</param>
        public void SetCurrentSetup(Setup setup)
        {
            try
            {
                this.scanControl.SetCurrentSetup(setup);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Validate the given scan parameters by simulating the motion of the scanner.
        /// </summary>
        /// <param name="activity">The activity.</param>
        /// <returns>False if the given target coordinates are unreachable.</returns>
        public ValidationStatus ValidateScanParameters(Activity activity)
        {
            try
            {
                return this.scanControl.ValidateScanParameters(activity);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the estimated time of the activity
        /// </summary>
        /// <param name="activity">The activity.</param>
        /// <returns>Null if the activity's location are unreachable</returns>
        public TimeSpan? GetEstimatedTime(Activity activity)
        {
            try
            {
                return this.scanControl.GetEstimatedTime(activity, false);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Does the activity group.
        /// </summary>
        /// <param name="activityGroup">The activity group.</param>
        /// <param name="scanStoreUri">The scan store URI.</param>
        /// <returns></returns>
        public Guid DoActivityGroup(ActivityGroup activityGroup, string scanStoreUri)
        {
            try
            {
                if (activityGroup== null)
                {
                    /* no exception necessary.  the gui shows this information */
                    return Guid.Empty;
                }

                return this.scanControl.DoActivityGroup(activityGroup, scanStoreUri);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Executes the activities contained in the given activity group.
        /// </summary>
        /// <param name="activityGroup">The activity group.</param>
        /// <param name="scanStoreConnection">The scan store connection.</param>
        /// <returns></returns>
        public Guid ExecuteActivityGroup(ActivityGroup activityGroup, ScanStoreConnection scanStoreConnection)
        {
            try
            {
                if (activityGroup == null)
                {
                    /* no exception necessary.  the gui shows this information */
                    return Guid.Empty;
                }

                return this.scanControl.ExecuteActivityGroup(activityGroup, scanStoreConnection);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Executes the activity group and stores the results in different scan stores.
        /// </summary>
        /// <param name="activityGroup">The activity group.</param>
        /// <param name="scanStore">The scan store.</param>
        /// <returns></returns>
        public Guid DoActivityGroupBroadcast(ActivityGroup activityGroup, List<ScanStoreDestination> scanStore)
        {
            try
            {
                if (activityGroup == null)
                {
                    /* no exception necessary.  the gui shows this information */
                    return Guid.Empty;
                }

                if (scanStore == null || scanStore.Count == 0)
                {
                    return this.scanControl.DoActivityGroup(activityGroup, null, null);
                }
                else
                {
                    ControlScanStoreProxyContainer proxy = new ControlScanStoreProxyContainer();
                    foreach (ScanStoreDestination scanStoreDestination in scanStore)
                    {
                        switch (scanStoreDestination.Protocol)
                        {
                            case ScanStoreProtocol.LocalProxy:
                                if (Tracer.Switch.ShouldTrace(TraceEventType.Information))
                                {
                                    Tracer.TraceEvent(TraceEventType.Information, 0, "Using Local ScanStore");
                                }

                                proxy.Proxies.Add(LocalControlScanStore);
                                break;

                            case ScanStoreProtocol.NetTcp:
                                if (Tracer.Switch.ShouldTrace(TraceEventType.Information))
                                {
                                    Tracer.TraceEvent(TraceEventType.Information, 0, "Using NetTcp ScanStore at {0}:{1}", scanStoreDestination.ServerDnsName, scanStoreDestination.ServerPort);
                                }

                                proxy.Proxies.Add(new ControlScanStoreNetTcpProxy(scanStoreDestination.ServerDnsName, scanStoreDestination.ServerPort));
                                break;

                            case ScanStoreProtocol.BinaryTcp:
                                if (Tracer.Switch.ShouldTrace(TraceEventType.Information))
                                {
                                    Tracer.TraceEvent(TraceEventType.Information, 0, "Using BinaryTcp ScanStore at {0}:{1}", scanStoreDestination.ServerDnsName, scanStoreDestination.ServerPort);
                                }

                                proxy.Proxies.Add(new ControlScanStoreBinaryTcpProxy(scanStoreDestination.ServerDnsName, scanStoreDestination.ServerPort));
                                break;

                            case ScanStoreProtocol.CombinedNetTcpBinaryTcp:
                                if (Tracer.Switch.ShouldTrace(TraceEventType.Information))
                                {
                                    Tracer.TraceEvent(TraceEventType.Information, 0, "Using CombinedNetTcpBinaryTcp ScanStore at {0}", scanStoreDestination.ServerDnsName);
                                }

                                proxy.Proxies.Add(new ControlScanStoreNetTcpBinaryTcpCombinationProxy(scanStoreDestination.ServerDnsName));
                                break;
                        }
                    }

                    if (scanStore.All(d => d.Protocol != ScanStoreProtocol.LocalProxy))
                    {
                        // call [InitProject] on the scan control if someone forgot to do this in the activity
                        this.InitProjectAndSetCurrentSetup(this.scanControl.LocalScanStore, "Default", "ScanControlService");
                    }

                    return this.scanControl.DoActivityGroup(activityGroup, proxy, null);
                }
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the last results.
        /// </summary>
        /// <returns></returns>
        public Dictionary<Guid, Result> GetLastResults()
        {
            try
            {
                return this.scanControl.GetLastResults();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the last scan result info.
        /// </summary>
        /// <returns></returns>
        public ResultInfo GetLastScanResultInfo()
        {
            try
            {
                return this.scanControl.GetLastScanResultInfo();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the last finished activity group.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Guid> GetLastFinishedActivityGroup()
        {
            try
            {
                return this.scanControl.GetLastFinishedActivityGroup();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Cancels the current activity.
        /// </summary>
        public void Cancel()
        {
            try
            {
                this.scanControl.Cancel();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Suspends this instance.
        /// </summary>
        public void Suspend()
        {
            try
            {
                this.scanControl.Suspend();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Resumes this instance.
        /// </summary>
        public void Resume()
        {
            try
            {
                this.scanControl.Resume();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Moves the scanner to the home position.
        /// </summary>
        /// <param name="laserFirinOn">if set to <c>true</c> [laser firin on].</param>
        public void MoveToHome(bool laserFirinOn)
        {
            try
            {
                this.scanControl.MoveToHome();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Moves the camera.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="face">The face.</param>
        public void MoveCamera(Direction position, Face face)
        {
            try
            {
                this.scanControl.MoveCamera(position, face);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Moves the laser.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="face">The face.</param>
        public void MoveLaser(Direction position, Face face)
        {
            try
            {
                this.scanControl.MoveLaser(position, face);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Moves the camera.
        /// </summary>
        /// <param name="el">The el.</param>
        /// <param name="face">The face.</param>
        public void MoveCamera(double el, Face face)
        {
            try
            {
                this.scanControl.MoveCamera(el, face);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Rotates the specified az velocity.
        /// </summary>
        /// <param name="azVelocity">The az velocity.</param>
        /// <param name="elVelocity">The el velocity.</param>
        public void Rotate(double azVelocity, double elVelocity)
        {
            try
            {
                this.scanControl.Rotate(azVelocity, elVelocity);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Stops the rotate.
        /// </summary>
        public void StopRotate()
        {
            try
            {
                this.scanControl.StopRotate();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the live image.
        /// </summary>
        /// <param name="timeStamp">The time stamp.</param>
        /// <param name="exposureTime">The exposure time.</param>
        /// <param name="zoom">The zoom.</param>
        /// <param name="whiteBalance">Current white balance to apply</param>
        /// <returns></returns>
        public LiveImage GetLiveImage(long timeStamp, int exposureTime, int zoom, ImageWhiteBalance whiteBalance)
        {
            try
            {
                return this.scanControl.GetLiveImage(timeStamp, exposureTime, zoom, whiteBalance);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
            finally
            {
                postfix++;
            }
        }

        /// <summary>
        /// Gets the touch points.
        /// </summary>
        /// <returns></returns>
        public TouchPoint[] GetTouchPoints()
        {
            try
            {
                return this.scanControl.GetTouchPoints();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Starts the touch calibration.
        /// </summary>
        public void CalibrateTouch()
        {
            try
            {
                this.scanControl.CalibrateTouch();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Confirms the touch calibration.
        /// </summary>
        public void ConfirmTouchCalibration()
        {
            try
            {
                this.scanControl.ConfirmTouchCalibration();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Shuts down.
        /// </summary>
        public void ShutDown()
        {
            try
            {
                this.Tracer.TraceInformation("Shutdown Request through IScanControl");
                this.power.ShutDown();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Restarts this instance.
        /// </summary>
        public void Restart()
        {
            try
            {
                this.Tracer.TraceInformation("Restart Request through IScanControl");
                this.power.Restart();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Upload a file from usb stick into operators firmware folders
        /// </summary>
        public void UploadFileFromUSBStick(string filename)
        {
            try
            {
                this.scanControl.UploadFileFromUSBStick(filename);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Uploads the file.
        /// </summary>
        /// <param name="obj">The firmware object.</param>
        public void UploadFirmwareFile(UploadFirmwareObject obj)
        {
            try
            {
                this.scanControl.UploadFirmwareFile(obj);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Validates the license key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public bool ValidateLicenseKey(string key)
        {
            try
            {
                return this.scanControl.ValidateLicenseKey(key);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Updates the scanner.
        /// </summary>
        /// <param name="firmwareFileName">Name of the firmware file.</param>
        /// <returns></returns>
        public bool UpdateScanner(string firmwareFileName)
        {
            try
            {
                return this.scanControl.UpdateScanner(firmwareFileName);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Checks if the given firmware file is meant for the firmware operator and if the file is valid
        /// </summary>
        /// <param name="firmwareFileName">Full path and name of the file to check.</param>
        /// <returns><para>bool: Are both validity checks succeeded? true -> checks for firmware operator and file validity succeeded, false -> at least one or both checks failed.</para><para>Version: Version of the firmware file. If any error occurs the version number is set to 0.0.0.0.</para></returns>
        public Tuple<bool, Version> CheckFirmwarePackage(string firmwareFileName)
        {
            try
            {
                return this.scanControl.CheckFirmwarePackage(firmwareFileName);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the license key.
        /// </summary>
        /// <param name="key">The key.</param>
        public void SetLicenseKey(string key)
        {
            try
            {
                this.scanControl.SetLicenseKey(key);

            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Enables the I perf.
        /// </summary>
        public void EnableIPerf()
        {
            try
            {
                this.scanControl.EnableIPerf();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Disables the I perf.
        /// </summary>
        public void DisableIPerf()
        {
            try
            {
                this.scanControl.DisableIPerf();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Reads the sensor board log.
        /// </summary>
        /// <returns></returns>
        public string ReadSensorBoardLog()
        {
            try
            {
                return this.sensor.ReadSBLog();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the log file info.
        /// </summary>
        /// <returns></returns>
        public ReadOnlyCollection<LogFileInfo> GetLogFileInfos()
        {
            try
            {
                List<LogFileInfo> logs = new List<LogFileInfo>();
                foreach (string filename in Directory.GetFiles(ScannerEnvironment.Instance.LogFolder))
                {
                    FileInfo info = new FileInfo(filename);
                    logs.Add(new LogFileInfo
                    {
                        FileName = info.Name, 
                        FileSize = info.Length
                    });
                }

                return new ReadOnlyCollection<LogFileInfo>(logs);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the lookup table file infos.
        /// </summary>
        /// <returns></returns>
        public ReadOnlyCollection<LookupTableFileInfo> GetLookupTableFileInfos()
        {
            try
            {
                var lookupTables = new List<LookupTableFileInfo>();
                if (Directory.Exists(ScannerEnvironment.Instance.LookupTablesFolder))
                {
                    var files = Directory.GetFiles(ScannerEnvironment.Instance.LookupTablesFolder, "PiCiLookupTable_*.bin");
                    foreach (string filename in files)
                    {
                        FileInfo info = new FileInfo(filename);
                        lookupTables.Add(new LookupTableFileInfo(info.Name, info.Length));
                    }
                }
                return new ReadOnlyCollection<LookupTableFileInfo>(lookupTables);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the logs.
        /// </summary>
        /// <param name="loginfo">The log file info.</param>
        /// <returns></returns>
        public Stream GetLogStream(LogFileInfo loginfo)
        {
            try
            {
                FileInfo info = new FileInfo(Path.Combine(ScannerEnvironment.Instance.LogFolder, loginfo.FileName));
                if (info.Exists && IsInFolder(ScannerEnvironment.Instance.LogFolder, info.FullName))
                {
                    try
                    {
                        return new FileStream(info.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    }
                    catch(Exception ex)
                    {
                        Tracer.TraceEvent(TraceEventType.Error, 0, "Error at GetLogStream. Exception Info: {0}", ex.Message);
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the lookup table stream.
        /// </summary>
        /// <param name="lookupTableInfo">The lookup table info.</param>
        /// <returns></returns>
        public Stream GetLookupTableStream(LookupTableFileInfo lookupTableInfo)
        {
            try
            {
                FileInfo info = new FileInfo(Path.Combine(ScannerEnvironment.Instance.LookupTablesFolder, lookupTableInfo.FileName));
                if (info.Exists && IsInFolder(ScannerEnvironment.Instance.LookupTablesFolder, info.FullName))
                {
                    try
                    {
                        return new FileStream(info.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    }
                    catch (Exception ex)
                    {
                        Tracer.TraceEvent(TraceEventType.Error, 0, "Error at GetLookupTableStream. Exception Info: {0}", ex.Message);
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the cn a report stream.
        /// </summary>
        /// <returns>The CnA report stream.</returns>
        public Stream GetCnAReportStream()
        {
            try
            {
                FileInfo info = new FileInfo(Path.Combine(ScannerEnvironment.Instance.UserConfigFolder, @"CnA.report.aes"));
                if (info.Exists)
                {
                    try
                    {
                        return new FileStream(info.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    }
                    catch (Exception ex)
                    {
                        Tracer.TraceEvent(TraceEventType.Error, 0, "Error at GetCnAReportStream. Exception Info: {0}", ex.Message);
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Uploads the CnA report file.
        /// </summary>
        /// <param name="uploadFirmwareObject">The upload firmware object.</param>
        public void UploadCnAReportFile(UploadFirmwareObject uploadFirmwareObject)
        {
            try
            {
                this.scanControl.UploadCnAReportFile(uploadFirmwareObject);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Calculate the resection, which means to find the position and orientation of the instrument.
        /// </summary>
        /// <param name="measuredCoordinates">
        /// The coordinates measured by the instrument.
        /// </param>
        /// <param name="backsightCoordinates">
        /// The backsight coordinates.
        /// </param>
        /// <param name="use6ParameterMethod">
        /// true to use 6 parameter method resection, false to use 3 parameter method resection.
        /// </param>
        /// <returns>
        /// A result containing the calculated resection.
        /// </returns>
        public CalcResectionResult CalculateResection(SensorVector[] measuredCoordinates, Coordinate[] backsightCoordinates, bool use6ParameterMethod)
        {
            return this.RunResectionCalculation(measuredCoordinates, backsightCoordinates, use6ParameterMethod, false);
        }

        /// <summary>
        /// Calculate the resection, which means to find the position and orientation of the instrument.
        /// </summary>
        /// <param name="measuredCoordinates">
        /// The coordinates measured by the instrument.
        /// </param>
        /// <param name="backsightCoordinates">
        /// The backsight coordinates.
        /// </param>
        /// <param name="use6ParameterMethod">
        /// true to use 6 parameter method resection, false to use 3 parameter method resection.
        /// </param>
        /// <param name="upsideDown">upside down state of the instrument</param>
        /// <returns>
        /// A result containing the calculated resection.
        /// </returns>
        public CalcResectionResult RunResectionCalculation(SensorVector[] measuredCoordinates, Coordinate[] backsightCoordinates, bool use6ParameterMethod, bool upsideDown)
        {
            try
            {
                Tracer.TraceEvent(TraceEventType.Verbose, 0, "Calculate Resection");
                return ResectionCalculator.CalculateResection(measuredCoordinates, backsightCoordinates, use6ParameterMethod, upsideDown);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns a value indicating whether the WifiAccessPoint is available.
        /// </summary>
        /// <returns><c>true</c> if it exists; otherwise <c>false</c></returns>
        public bool IsWifiAccessPointAvailable()
        {
            try
            {
                return this.scanControl.IsWifiAccessPointAvailable();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns a value indicating whether the 1588 device is synced or not. True if synced al all measured offset are atleast over a given threshold.
        /// </summary>
        /// <returns></returns>
        public bool GetSynchState()
        {
            try
            {
                return this.scanControl.GetSynchState();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the synch info
        /// </summary>
        /// <returns></returns>
        public SynchInfo GetSynchInfo()
        {
            try
            {
                return this.scanControl.GetSynchInfo();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the external camera exposure.
        /// </summary>
        /// <param name="newTimeSpan">The new time span.</param>
        public void SetExternalCameraExposure(TimeSpan newTimeSpan)
        {
            TraceMe(() =>
                        {
                            this.Tracer.TraceInformation("SetExternalCameraExposure {0}", newTimeSpan);
                            this.scanControl.SetExternalCameraExposure(newTimeSpan);
                        });
        }


        /// <summary>
        /// Sets the cam external live stream.
        /// </summary>
        /// <param name="onOff">if set to <c>true</c> [on off].</param>
        public void SetCamExtLiveStream(bool onOff)
        {
            TraceMe(() =>
            {
                this.Tracer.TraceInformation("SetCamExtLiveStream {0}", onOff);
                this.scanControl.SetCamExtLiveStream(onOff);
            });
        }

        /// <summary>
        /// Gets the last ext live image.
        /// </summary>
        /// <returns></returns>
        public byte[] GetLastExtLiveImage()
        {
            return TraceMe<byte[]>(() => scanControl.GetLastExtLiveImage());
        }

        /// <summary>
        /// Gets the connected ext camera params.
        /// </summary>
        /// <returns></returns>
        public ExtCameraProperties GetConnectedExtCameraParams()
        {
            return TraceMe<ExtCameraProperties>(()=>
                                                    {
                                                        var properties = this.scanControl.GetConnectedExtCameraParams();
                                                        Tracer.TraceInformation("GetConnectedExtCameraParams {0}", properties);                                                        
                                                        return properties;
                                                    });
        }

        /// <summary>
        /// Takes the cam ext picture.
        /// </summary>
        /// <param name="camSettings">The cam settings.</param>
        /// <returns></returns>
        public FisheyeImage TakeCamExtPicture(CameraSetting camSettings)
        {
            return TraceMe<FisheyeImage>(() =>
            {
                Tracer.TraceInformation("TakeCamExtPicture camSettings: {0}", camSettings);
                return this.scanControl.TakeCamExtPicture(camSettings);
            });
        }

        /// <summary>
        /// Takes the cam int picture.
        /// </summary>
        /// <param name="camSettings">The cam settings.</param>
        /// <returns></returns>
        public PinholeImage TakeCamIntPicture(CameraSetting camSettings, ImageWhiteBalance whiteBalance)
        {
            return TraceMe<PinholeImage>(() =>
            {
                Tracer.TraceInformation("TakeCamIntPicture camSettings: {0}  whiteBalance:{1}", camSettings, whiteBalance);
                return this.scanControl.TakeCamIntPicture(camSettings, whiteBalance);
            });
        }

        /// <summary>
        /// Adds the ext cam calibration params to the store.
        /// </summary>
        /// <param name="userName">The user name.</param>
        /// <param name="serialNumber">The camera serial number.</param>
        /// <param name="vCamParams">The camera parameters.</param>
        /// <param name="isCamOriCalib">if set to <c>true</c> the parameters are a camera orientation calibration.</param>
        public void AddExtCamCalibrationParameters(string userName, string serialNumber, VCamera vCamParams, bool isCamOriCalib)
        {
            TraceMe(()=>
                        {
                            Tracer.TraceInformation("AddExtCamCalibrationParameters userName: {0} serialNumber: {1}  isCamOriCalib: {2} vCamParams: {3} isCamOriCalib", userName, serialNumber, isCamOriCalib, vCamParams);
                            var param = this.kinModule.ExtCamParams;
                            ExtCamParams extCamParams = new ExtCamParams();
                            extCamParams.UserName = userName;
                            extCamParams.SerialNumber = serialNumber;
                            extCamParams.VCamParams = vCamParams;
                            extCamParams.IsCamOriCalib = isCamOriCalib;
                            param.Add(extCamParams);

                            string filepath = Path.Combine(ScannerEnvironment.Instance.UserMachineConfigFolder, "extCamParams.xml");
                            MemoryStream memory = new MemoryStream();
                            this.kinModule.ExtCamParams.Save(memory);
                            File.WriteAllBytes(filepath, memory.ToArray());
                        });
        }

        public void RemoveCamOriCalibrationParameters()
        {
            TraceMe(RemoveCamOriCalibrationParametersCore);
        }

        /// <summary>
        /// Sets the laser pointer !Beware do not use. Can change scanner pointing unplanned.
        /// Use only for hardware testing
        /// </summary>
        /// <param name="onOff">if set to <c>true</c> [on off].</param>
        public void LaserPointer(bool onOff)
        {
            TraceMe(()=> 
                        {
                            Tracer.TraceInformation("LaserPointer: {0}", onOff);
                            this.sensor.LaserPointerActive = onOff;
                        });
        }

        /// <summary>
        /// Determines whether [is laser pointer active].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is laser pointer active]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsLaserPointerActive()
        {
            return this.sensor.LaserPointerActive;
        }

        /// <summary>
        /// Gets the ext cam serial.
        /// </summary>
        /// <returns></returns>
        public string GetExtCamSerial()
        {
            return TraceMe<string>(()=>
                                        {
                                            string serial = this.scanControl.GetExtCamSerial();
                                            Tracer.TraceInformation("GetExtCamSerial: {0}", serial);                                            
                                            return serial;
                                        });
        }

        /// <summary>
        /// Gets the name of the ext cam.
        /// </summary>
        /// <returns></returns>
        public string GetExtCamName()
        {
            return TraceMe<string>(() =>
                                        {
                                            string devName = this.scanControl.GetExtCamName();
                                            Tracer.TraceInformation("GetExtCamName: {0}", devName);                                                                                        
                                            return devName;
                                        });                        
        }

        /// <summary>
        /// Gets the last GPS position.
        /// </summary>
        /// <returns></returns>
        public GpsPosition GetLastGpsPosition()
        {
            return TraceMe<GpsPosition>(() =>
            {
                var position = this.scanControl.GetLastGpsPosition();
                return position;
            });
        }

        /// <summary>
        /// Gets memory history info.
        /// </summary>
        /// <param name="request">request information for memory history</param>
        /// <returns>MemoryHistory object</returns>
        public MemoryHistory GetMemoryHistory(MemoryHistoryRequest request)
        {
            return TraceMe<MemoryHistory>(() =>
                                              {
                var logInfo = GetLogFileInfos().Where(d => d.FileName.EndsWith("log")).ToArray()[0];

                var stream = GetLogStream(logInfo);

                return this.scanControl.GetMemoryHistory(request, stream as FileStream);
            });
        }
        #endregion

        #region New Interfaces

        /// <summary>
        /// Resets the timeout for the Inactivity Shutdown in worker and scan control service.   
        /// </summary>
        public void ResetTimeout()
        {
            scanControl.ResetTimeout();
        }

        /// <summary>
        /// Returns if a new PIN lockout is race condition with the FT.
        /// </summary>
        /// <returns></returns>
        public bool IsPinLocked()
        {
            return scanControl.IsPinLocked();
        }

        /// <summary>
        /// Upload of Lookup Table file for 2024 Scanner from CC
        /// </summary>
        /// <param name="firmwareObject">The scanner lookup table file upload info object.</param>
        public void UploadLookupTableFile(UploadFirmwareObject firmwareObject)
        {
            try
            {
                this.scanControl.UploadLookupTableFile(firmwareObject);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Validates the unlocking key.
        /// </summary>
        /// <param name="key">The key.</param>
        public bool ValidateUnlockingKey(string key)
        {
            return this.scanControl.ValidateUnlockingKey(key);
        }

        public bool IsUpsideDown()
        {
            return this.scanControl.UpsideDown;
        }

        public bool IsLookupTableAvailable(double resolutionAt10Meters, LookupTableTemperature temperatureRange)
        {
            return scanControl.IsLookupTableAvailable(resolutionAt10Meters, temperatureRange);
        }

        /// <summary>
        /// Initializes the events.
        /// </summary>
        private void InitializeEvents()
        {
            this.scanControl.ProgressChanged += this.OnProgressChanged;
            this.scanControl.Notification += this.OnNotification;
            this.scanControl.ActivePowerSourceChanged += this.OnActivePowerSourceChanged;
            this.scanControl.ScanParametersChangedEvent += this.OnScanParametersChanged;
            this.scanControl.StateChanged += OnScanControlStateChanged;
            this.scanControl.PowerInfoChanged += this.OnPowerInfoChanged;
            this.scanControl.DiskInfoChanged += this.OnDiskInfoChanged;
            this.scanControl.WakeUpInfoChanged += this.OnWakeUpInfoChanged;
            this.scanControl.UpsideDownChanged += this.OnUpsideDownChanged;
        }

        /// <summary>
        /// UnInitializes the events.
        /// </summary>
        private void UnInitializeEvents()
        {
            this.scanControl.ProgressChanged -= this.OnProgressChanged;
            this.scanControl.Notification -= this.OnNotification;
            this.scanControl.ActivePowerSourceChanged -= this.OnActivePowerSourceChanged;
            this.scanControl.ScanParametersChangedEvent -= this.OnScanParametersChanged;
            this.scanControl.StateChanged -= this.OnScanControlStateChanged;
            this.scanControl.PowerInfoChanged -= this.OnPowerInfoChanged;
            this.scanControl.DiskInfoChanged -= this.OnDiskInfoChanged;
            this.scanControl.WakeUpInfoChanged -= this.OnWakeUpInfoChanged;
            this.scanControl.UpsideDownChanged -= this.OnUpsideDownChanged;
        }

        /// <summary>
        /// Occurs when [progress changed event].
        /// </summary>
        public event EventHandler<ProgressEventArgs> ProgressChangedEvent;

        /// <summary>
        /// Called when [progress changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="progressEventArgs">The <see cref="ProgressEventArgs"/> instance containing the event data.</param>
        protected virtual void OnProgressChanged(object sender, ProgressEventArgs progressEventArgs)
        {
            if (this.ProgressChangedEvent != null)
            {
                this.ProgressChangedEvent(this, progressEventArgs);
            }
        }

        /// <summary>
        /// Occurs when [notification event].
        /// </summary>
        public event EventHandler<Notification> NotificationEvent;

        /// <summary>
        /// Called when [notification].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="notification">The <see cref="Notification"/> instance containing the event data.</param>
        protected virtual void OnNotification(object sender, Notification notification)
        {
            if (this.NotificationEvent != null)
            {
                this.NotificationEvent(this, notification);
            }
        }

        /// <summary>
        /// Occurs when [active power source changed].
        /// </summary>
        public event EventHandler<ActivePowerSourceChangedArgs> ActivePowerSourceChanged;

        /// <summary>
        /// Called when [active power source changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="ActivePowerSourceChangedArgs"/> instance containing the event data.</param>
        protected virtual void OnActivePowerSourceChanged(object sender, ActivePowerSourceChangedArgs eventArgs)
        {
            if (this.ActivePowerSourceChanged != null)
            {
                this.ActivePowerSourceChanged(this, eventArgs);
            }
        }
        
        /// <summary>
        /// Occurs when [scan parameters changed event].
        /// </summary>
        public event EventHandler<ScanParametersChangedEventArgs> ScanParametersChangedEvent;

        /// <summary>
        /// Called when [scan parameters changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="ScanParametersChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnScanParametersChanged(object sender, ScanParametersChangedEventArgs eventArgs)
        {
            if (this.ScanParametersChangedEvent != null)
            {
                this.ScanParametersChangedEvent(this, eventArgs);
            }
        }

        /// <summary>
        /// Occures triggered when the state <see cref="ScanControlState"/> of the scan control changes.
        /// </summary>
        public event EventHandler<ScanControlStateChangedArgs> ScanControlStateChanged;

        /// <summary>
        /// Raises the ScanControlStateChanged event.
        /// </summary>
        /// <param name="sender">The object which raised the event.</param>
        /// <param name="e">A set of event arguments of type <see cref="ScanControlStateChangedArgs"/>.</param>
        private void OnScanControlStateChanged(object sender, ScanControlStateChangedArgs e)
        {
            if (this.ScanControlStateChanged != null)
            {
                this.ScanControlStateChanged(this, e);
            }
        }

        /// <summary>
        /// Occurs when [PowerInfo changed event].
        /// </summary>
        public event EventHandler<PowerInfoChangedArgs> PowerInfoChanged;

        /// <summary>
        /// Called when [PowerInfo changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="PowerInfoChangedArgs"/> instance containing the event data.</param>
        protected virtual void OnPowerInfoChanged(object sender, PowerInfoChangedArgs eventArgs)
        {
            if (this.PowerInfoChanged != null)
            {
                this.PowerInfoChanged(this, eventArgs);
            }
        }

        /// <summary>
        /// Occurs when [DiskInfo changed event].
        /// </summary>
        public event EventHandler<DiskInfoChangedEventArgs> DiskInfoChanged;

        /// <summary>
        /// Called when [DiskInfo changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="DiskInfoChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnDiskInfoChanged(object sender, DiskInfoChangedEventArgs eventArgs)
        {
            if (this.DiskInfoChanged != null)
            {
                this.DiskInfoChanged(this, eventArgs);
            }
        }

        /// <summary>
        /// Occurs when [WakeUpInfo changed event].
        /// </summary>
        public event EventHandler<WakeUpInfoChangedEventArgs> WakeUpInfoChanged;

        /// <summary>
        /// Called when [WakeUpInfo changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="WakeUpInfoChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnWakeUpInfoChanged(object sender, WakeUpInfoChangedEventArgs eventArgs)
        {
            if (this.WakeUpInfoChanged != null)
            {
                this.WakeUpInfoChanged(this, eventArgs);
            }
        }


        /// <summary>
        /// Occurs when [upside down changed].
        /// </summary>
        public event EventHandler<UpsideDownEventArgs> UpsideDownChanged;

        /// <summary>
        /// Called when [upside down changed].
        /// </summary>
        protected virtual void OnUpsideDownChanged(object sender, UpsideDownEventArgs e)
        {
            if (this.UpsideDownChanged != null)
            {
                this.UpsideDownChanged(this, e);
            }
        }

        /// <summary>
        /// Gets the scan parameters.
        /// </summary>
        /// <returns>
        /// Scan parameter.
        /// </returns>
        public ScanParameter GetScanParameters()
        {
            try
            {
                return this.scanControl.GetScanParameters();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the scan parameters. This method will not validate the new parameters.
        /// </summary>
        /// <param name="scanParameters">The scan parameters.</param>
        public void SetScanParameters(ScanParameter scanParameters)
        {
            try
            {
                scanControl.SetScanParameters(scanParameters);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }
        }

        #endregion New Interfaces

        #region core methods

        private static bool IsInFolder(string folder, string fullPath)
        {
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }

            return fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        private void RemoveCamOriCalibrationParametersCore()
        {
            this.Tracer.TraceInformation("RemoveCamOriCalibrationParameters");

            kinModule.ExtCamParams.RemoveCamOriCalib();
            // Save parameters to file
            string filepath = Path.Combine(ScannerEnvironment.Instance.UserMachineConfigFolder, "extCamParams.xml");
            MemoryStream memory = new MemoryStream();
            kinModule.ExtCamParams.Save(memory);
            File.WriteAllBytes(filepath, memory.ToArray());
        }

        #endregion
    }
}
