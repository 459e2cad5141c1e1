/*
 * Drives a network scanner from console code. Connect finds devices by UDP discovery, picks the
 * one with the requested serial number, and builds the scan control, scan store, feature set,
 * parameter validator and scanner data that later calls use. The StartScan overloads fill in
 * defaults, turn resolution, quality or sensitivity settings into a quality type, and then call
 * StartMeasurement. StartMeasurement checks the device state, builds an activity group and runs
 * it. Feature checks raise a notification and throw, while the Check...Setting methods step a
 * setting down until it is accepted. After ShutDown, Connect must run again.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.Remote;
using Alrinor.Scanning.ScannerAPI.Converters;
using Alrinor.Scanning.ScannerAPI.Data;

using ScanMode = Alrinor.Scanning.ScannerAPI.Data.ScanMode;
#endregion

namespace Alrinor.Scanning.ScannerAPI.Control
{
    /// <summary>
    /// Encapsulates all scanner API functionality not using the GUI (console)
    /// </summary>
    public class ScannerControl : IScannerControl
    {
        #region Fields
        ///<summary>The scanner serial number.</summary>
        protected string SerialNumber;

        ///<summary>The scanner address.</summary>
        protected string Address;

        ///<summary>The scan control.</summary>
        protected IScanControl ScanControl;

        ///<summary>The scan store.</summary>
        protected IScanStore ScanStore;

        ///<summary>The scanner features.</summary>
        protected IScannerFeatures ScannerFeatures;

        ///<summary>When true cube map is used for range scanning.</summary>
        protected bool CubeMap;

        ///<summary>Used by NotificationEvent.</summary>
        protected PxxEvent<Notification> NotificationEvent = new PxxEvent<Notification>();

        /// <summary>
        /// Connect builds this through CreateScannerDataAndConnectRemote and ShutDown clears it. It
        /// is exposed through the ScannerData property, which the target and image result lookups
        /// and the older scan result path use.
        /// </summary>
        private IScannerData _scannerData;

        ///<summary>The scan parameter validator.</summary>
        protected ScanParameterValidator _scanParameterValidator;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ScannerControl"/> class.
        /// </summary>
        public ScannerControl()
        {
        }
        #endregion

        #region connection
        /// <summary>
        /// Connect to scanner with specified serial number.
        /// </summary>
        /// <param name="serialNumber">Serial number of the scanner</param>
        /// <returns>true if connect successful, otherwise false</returns>
        public virtual bool Connect(string serialNumber)
        {
            // Both identity fields are cleared first, so a failed search leaves no serial number
            // or address from an earlier connection. Objects built by an earlier successful
            // Connect are not cleared here.
            Console.WriteLine("Connect: {0}...", serialNumber);
            bool success = false;
            SerialNumber = null;
            Address = null;

            // Every discovered device is printed, and the loop does not stop at a match. If two
            // devices report the same serial number, the address of the later one in the
            // enumeration is kept.
            Dictionary<SystemInfo, IPEndPoint> scanners = UDPDiscovery.GetDevices();
            foreach (KeyValuePair<SystemInfo, IPEndPoint> i in scanners)
            {
                Console.WriteLine("{0}: {1} {2}", i.Key.SerialNr, i.Value.Address, i.Key.MachineName);
                if (i.Key.SerialNr == serialNumber)
                {
                    SerialNumber = serialNumber;
                    Address = i.Value.Address.ToString();
                    success = true;
                }
            }
            if (success)
            {
                // Order matters here. ScanControl must exist before GetSystemInfo and
                // GetScannerType query it, and Address must be set before
                // CreateScannerDataAndConnectRemote connects to it. ScannerFeatures backs every
                // feature check, and the validator built below is what StartMeasurement uses for
                // range scans.
                ScanControl = ScanControlFactory.Create(Address);
                ScanStore = ScanStoreFactory.Create(Address);

                SystemInfo si = ScanControl.GetSystemInfo();
                ScannerFeatures = new ScannerFeatures(new ScannerInfoImpl(si, Address));

                ScannerType scannerType = GetScannerType();
                _scanParameterValidator = new ScanParameterValidator(scannerType);

                _scannerData = CreateScannerDataAndConnectRemote();

                return true;
            }
            return false;
        }

        private ScannerType GetScannerType()
        {
            // The reported instrument type is parsed without regard to letter case. Enum.TryParse
            // also accepts a numeric string. A value that names no member falls back to
            // default(ScannerType), so the connection still succeeds and the validator is built
            // for that default type.
            SystemInfo si = ScanControl.GetSystemInfo();
            ScannerType scannerType;
            if (!Enum.TryParse(si.InstrumentType, true, out scannerType))
            {
                scannerType = default(ScannerType);
            }
            return scannerType;
        }

        /// <summary>
        /// Create and connect scanner data
        /// </summary>
        /// <returns>Returns the scanner data</returns>
        protected virtual IScannerData CreateScannerDataAndConnectRemote()
        {
            // This method is virtual, so a subclass can supply another IScannerData. This version
            // connects a new ScannerData to the address found by Connect, so it only works after
            // Address has been set.
            ScannerData scannerData = new ScannerData();
            scannerData.ConnectRemote(Address);
            return scannerData;
        }

        /// <summary>
        /// Disconnects from the Scanner.
        /// </summary>
        public void ShutDown()
        {
            // The remote shutdown is sent before the references are dropped. Address, SerialNumber
            // and the validator are kept. Any member that goes through ScanControl, ScanStore or
            // ScannerFeatures needs a new Connect after this.
            ScanControl.ShutDown();
            ScannerFeatures = null;
            ScanControl = null;
            ScanStore = null;
            _scannerData = null;
        }
        #endregion

        #region IScannerControl implementation

        /// <inheritdoc/>
        public IScannerData ScannerData { get { return _scannerData; } }

        /// <inheritdoc/>
        public virtual void InitProject(string projectName)
        {
            // This overload uses the store created during Connect and the same creator string that
            // the overload below passes.
            Console.WriteLine("InitProject: {0}...", projectName);
            ScanControl.InitProjectAndSetCurrentSetup(ScanStore, projectName, "ScannerAPI");
        }

        /// <inheritdoc/>
        public virtual void InitProject(string projectName, IScannerData scannerData)
        {
            Console.WriteLine("InitProject: {0}...", projectName);
            // The as-cast also yields null for a null argument. A null or non-ScannerData argument
            // therefore makes the method return without creating a project; only the log line
            // above is written.
            ScannerData projectData = scannerData as ScannerData;
            if (projectData == null)
            {
                return;
            }
            // The project is created in the store of the passed scanner data, while the command
            // still goes through this instance's ScanControl.
            var scanStore = projectData.ScanStore;
            InitProject(scanStore, projectName, "ScannerAPI");
        }

        /// <summary>
        /// Initializes the project.
        /// </summary>
        /// <param name="scanStore">The scan store.</param>
        /// <param name="projectName">Name of the project.</param>
        /// <param name="creator">The creator.</param>
        protected void InitProject(IScanStore scanStore, string projectName, string creator)
        {
            // All three InitProject variants end here, so every project start goes through the
            // same scan control call.
            ScanControl.InitProjectAndSetCurrentSetup(scanStore, projectName, creator);
        }

        /// <inheritdoc/>
        public long GetProjectSize(string projectName)
        {
            // The match is the first project whose name equals projectName under ordinal,
            // case-sensitive comparison. Duplicate names return the first one's size. No match
            // returns 0, the same value an empty project would give.
            ProjectInfo pi = ScanStore.GetProjects().FirstOrDefault(x => x.Name.Equals(projectName));
            if (pi != null)
            {
                return pi.Size;
            }
            return 0;
        }

        /// <inheritdoc/>
        public long GetDiskSizeFree()
        {
            // Only the internal memory location is queried, and its free byte count is cast to
            // long.
            DiskInfo di = ScanStore.GetDiskInfo(StorageLocation.InternalMemory);
            return (long)di.BytesFree;
        }

        /// <inheritdoc/>
        public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl,
            ScanResolution scanResolution, ScanQuality scanQuality)
        {
            // The quality overloads share these defaults: range filter off, limits 0 and 1200,
            // destination "local" and no double scan. Each one forwards to the eleven-argument
            // quality overload below.
            StartScan(centerAz, centerEl, deltaAz, deltaEl, false, 0, 1200, scanResolution, scanQuality, "local", false);
        }

        /// <inheritdoc/>
        public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, ScanResolution scanResolution, ScanQuality scanQuality, string scanDataDestination, bool doubleScan)
        {
            // The range filter is off with limits 0 and 1200. The destination and double scan come
            // from the caller.
            StartScan(centerAz, centerEl, deltaAz, deltaEl, false, 0, 1200, scanResolution, scanQuality, scanDataDestination, doubleScan);
        }
        
        /// <inheritdoc/>
        public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl,
            bool applyRangeFilter, double minRange, double maxRange,
            ScanResolution scanResolution, ScanQuality scanQuality)
        {
            // The caller's range filter settings are kept. Destination and double scan take the
            // "local" and false defaults.
            StartScan(centerAz, centerEl, deltaAz, deltaEl, applyRangeFilter, minRange, maxRange, scanResolution, scanQuality, "local", false);
        }

        /// <inheritdoc/>
        public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl,
            bool applyRangeFilter, double minRange, double maxRange,
            ScanResolution scanResolution, ScanQuality scanQuality, string scanDataDestination)
        {
            // Only double scan falls back to its default of false here.
            StartScan(centerAz, centerEl, deltaAz, deltaEl, applyRangeFilter, minRange, maxRange, scanResolution, scanQuality, scanDataDestination, false);
        }

        /// <inheritdoc/>
        public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, ScanResolution scanResolution, ScanQuality scanQuality, string scanDataDestination)
        {
            // The filter is off and double scan is false. Only the destination comes from the
            // caller.
            StartScan(centerAz, centerEl, deltaAz, deltaEl, false, 0, 1200, scanResolution, scanQuality, scanDataDestination, false);
        }

        /// <inheritdoc/>
        public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, 
            bool applyRangeFilter, double minRange, double maxRange,
            ScanResolution scanResolution, ScanQuality scanQuality, string scanDataDestination, bool doubleScan)
        {
            // Quality support is checked before anything else. A scanner without it raises a
            // notification and throws NotSupportedException before any conversion or device call.
            QualityFeatureCheck();

            Console.WriteLine("StartScan: {0} {1}...", scanResolution, scanQuality);

            // The resolution and quality type come from the TSP1000 calculation, and the quality
            // type is looked up for ScanMode.Speed. The measurement itself is started in
            // RangeScanMode.LargeArea, so changing one of these two modes does not change the
            // other.
            ResolutionType resolutionType = ScanResultImpl.ConvertToResolutionType(scanResolution);
            double resolution = QualityCalulationsFactory.Create(ScannerType.TSP1000).GetResolution(resolutionType);
            int profile = ScanResultImpl.ConvertToQualityProfile(scanQuality);
            RangeScanMode rangeScanMode = EnumConverter.ConvertToRangeScanMode(ScanMode.Speed);
            QualityType qualityType = QualityCalulationsFactory.Create(ScannerType.TSP1000).GetQualityType(profile,
                resolutionType, rangeScanMode);

            // The resolution-enum path passes 10 as the distance and the same resolution value for
            // both the azimuth and elevation steps. The picture settings are never read, because
            // the task is a range scan only.
            StartMeasurement(centerAz, centerEl, deltaAz, deltaEl, TaskType.RangeScan, RangeScanMode.LargeArea,
                10,
                resolution, resolution,
                qualityType, doubleScan, applyRangeFilter, minRange, maxRange,
                scanDataDestination, PictureResolution.Res1920, true, TimeSpan.Zero, WhiteBalance.Sunny, false);
        }
        #endregion

        #region New 2.x GUI functions

        /// <inheritdoc/>
        public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, bool applyRangeFilter, double minRange, double maxRange, double scanResolutionInMm, ScanQuality scanQuality, string scanDataDestination, bool doubleScan)
        {
            // In this millimetre overload, the resolution is a spacing at 10 m. The distance and
            // steps passed on come from the AngularResolution object, not from a resolution table.
            QualityFeatureCheck();

            Console.WriteLine("StartScan: {0} {1}...", scanResolutionInMm, scanQuality);

            // The Distance and DistanceStep of this object, in meters, become the distance
            // argument and both step arguments of StartMeasurement below.
            AngularResolution angularResolution = new AngularResolution(Distance.FromMilliMeters(scanResolutionInMm),
                Distance.FromMeters(10));
            int profile = ScanResultImpl.ConvertToQualityProfile(scanQuality);
            RangeScanMode rangeScanMode = EnumConverter.ConvertToRangeScanMode(ScanMode.Speed);
            QualityType qualityType = QualityCalulationsFactory.Create(ScannerType.TSP1000).GetQualityType(profile,
                angularResolution, rangeScanMode);

            StartMeasurement(centerAz, centerEl, deltaAz, deltaEl, TaskType.RangeScan, RangeScanMode.LargeArea,
                angularResolution.Distance.Meters, angularResolution.DistanceStep.Meters, angularResolution.DistanceStep.Meters,
                qualityType, doubleScan, applyRangeFilter, minRange, maxRange,
                scanDataDestination, PictureResolution.Res1920, true, TimeSpan.Zero, WhiteBalance.Sunny, false);
        }

        /// <inheritdoc/>
        public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl,
            ScanMode scanMode, ScanResolution scanResolution, ScanSensitivity scanSensitivity,
            string scanDataDestination)
        {
            // The sensitivity overloads share these defaults: filter off, limits 0 and 1200, and
            // no double scan. Each forwards to the twelve-argument sensitivity overload below.
            StartScan(centerAz, centerEl, deltaAz, deltaEl, false, 0, 1200, scanMode,
                scanResolution, scanSensitivity, scanDataDestination, false);
        }

        /// <inheritdoc/>
        public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl,
            ScanMode scanMode, ScanResolution scanResolution, ScanSensitivity scanSensitivity)
        {
            // Besides the range defaults, the destination here is fixed to "local".
            StartScan(centerAz, centerEl, deltaAz, deltaEl, false, 0, 1200, scanMode, 
                scanResolution, scanSensitivity, "local", false);
        }

        /// <inheritdoc/>
        public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, 
            bool applyRangeFilter, double minRange, double maxRange, ScanMode scanMode,
            ScanResolution scanResolution, ScanSensitivity scanSensitivity, string scanDataDestination)
        {
            // The caller's range filter and destination are kept; only double scan defaults to
            // false.
            StartScan(centerAz, centerEl, deltaAz, deltaEl, applyRangeFilter, minRange, maxRange, scanMode,
                scanResolution, scanSensitivity, scanDataDestination, false);
        }

        /// <inheritdoc/>
        public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, 
            bool applyRangeFilter, double minRange, double maxRange, ScanMode scanMode, 
            ScanResolution scanResolution, ScanSensitivity scanSensitivity)
        {
            // The caller's range filter is kept. The destination is "local" and there is no double
            // scan.
            StartScan(centerAz, centerEl, deltaAz, deltaEl, applyRangeFilter, minRange, maxRange, scanMode, 
                scanResolution, scanSensitivity, "local", false);
        }

        /// <summary>
        /// Starts the scan with optional double scan.
        /// </summary>
        /// <param name="centerAz">The center az.</param>
        /// <param name="centerEl">The center el.</param>
        /// <param name="deltaAz">The delta az.</param>
        /// <param name="deltaEl">The delta el.</param>
        /// <param name="scanMode">The scan mode.</param>
        /// <param name="scanResolution">The scan resolution.</param>
        /// <param name="scanSensitivity">The scan sensitivity.</param>
        /// <param name="scanDataDestination">The scan data destination.</param>
        /// <param name="doubleScan">if set to <c>true</c> [double scan].</param>
        public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, ScanMode scanMode, ScanResolution scanResolution,
            ScanSensitivity scanSensitivity, string scanDataDestination, bool doubleScan)
        {
            // The caller chooses double scan and destination, while the range filter is off with
            // limits 0 and 1200.
            StartScan(centerAz, centerEl, deltaAz, deltaEl, false, 0, 1200, scanMode,
                scanResolution, scanSensitivity, scanDataDestination, doubleScan);

        }

        /// <inheritdoc/>
        public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl,
            bool applyRangeFilter, double minRange, double maxRange, ScanMode scanMode,
            ScanResolution scanResolution, ScanSensitivity scanSensitivity, string scanDataDestination, bool doubleScan)
        {
            // The three feature checks run before any conversion, in this order. The first
            // unsupported setting therefore decides which notification is raised and which
            // NotSupportedException is thrown.
            ScanModeFeatureCheck(scanMode);
            ScanResolutionFeatureCheck(scanResolution);
            SensitivityFeatureCheck(scanSensitivity);

            // The resolution and quality type come from the TSP1500 calculation. Unlike the
            // quality overloads, the requested scan mode is converted once and used both for the
            // quality type lookup and for the measurement.
            ResolutionType resolutionType = ScanResultImpl.ConvertToResolutionType(scanResolution);
            double resolution = QualityCalulationsFactory.Create(ScannerType.TSP1500).GetResolution(resolutionType);
            int profile = ScanResultImpl.ConvertToQualityProfile(scanSensitivity);
            RangeScanMode rangeScanMode = EnumConverter.ConvertToRangeScanMode(scanMode);
            QualityType qualityType = QualityCalulationsFactory.Create(ScannerType.TSP1500).GetQualityType(profile,
                resolutionType, rangeScanMode);

            StartMeasurement(centerAz, centerEl, deltaAz, deltaEl, TaskType.RangeScan, rangeScanMode, 
                10,
                resolution, resolution, 
                qualityType, doubleScan, applyRangeFilter, minRange, maxRange,
                scanDataDestination, PictureResolution.Res1920, true, TimeSpan.Zero, WhiteBalance.Sunny, false);
        }

        /// <inheritdoc/>
        public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, bool applyRangeFilter, 
            double minRange, double maxRange, ScanMode scanMode, double scanResolutionInMm, ScanSensitivity scanSensitivity, 
            string scanDataDestination, bool doubleScan)
        {
            // There is no resolution enum here, so ScanResolutionFeatureCheck is not run. Only
            // mode and sensitivity are checked before the millimetre value becomes an angular
            // resolution at 10 m.
            ScanModeFeatureCheck(scanMode);
            SensitivityFeatureCheck(scanSensitivity);

            AngularResolution angularResolution = new AngularResolution(Distance.FromMilliMeters(scanResolutionInMm),
                Distance.FromMeters(10));
            int profile = ScanResultImpl.ConvertToQualityProfile(scanSensitivity);
            RangeScanMode rangeScanMode = EnumConverter.ConvertToRangeScanMode(scanMode);
            QualityType qualityType = QualityCalulationsFactory.Create(ScannerType.TSP1500).GetQualityType(profile,
                angularResolution, rangeScanMode);

            StartMeasurement(centerAz, centerEl, deltaAz, deltaEl, TaskType.RangeScan, rangeScanMode,
                angularResolution.Distance.Meters, angularResolution.DistanceStep.Meters, angularResolution.DistanceStep.Meters,
                qualityType, doubleScan, applyRangeFilter, minRange, maxRange,
                scanDataDestination, PictureResolution.Res1920, true, TimeSpan.Zero, WhiteBalance.Sunny, false);
        }

        /// <summary>
        /// Starts the measurement.
        /// </summary>
        /// <param name="centerAz">The center az.</param>
        /// <param name="centerEl">The center el.</param>
        /// <param name="deltaAz">The delta az.</param>
        /// <param name="deltaEl">The delta el.</param>
        /// <param name="taskType">Type of the task.</param>
        /// <param name="rangeScanMode">The range scan mode.</param>
        /// <param name="distance">The distance.</param>
        /// <param name="resolutionAz">The resolution az.</param>
        /// <param name="resolutionEl">The resolution el.</param>
        /// <param name="qualityType">Type of the quality.</param>
        /// <param name="doubleScan">if set to <c>true</c> [double scan].</param>
        /// <param name="applyRangeLimiterFilter">if set to <c>true</c> [apply range limiter filter].</param>
        /// <param name="minRange">The min range.</param>
        /// <param name="maxRange">The max range.</param>
        /// <param name="scanDataDestination">The scan data destination.</param>
        /// <param name="picResolution">The pic resolution.</param>
        /// <param name="autoExposure">if set to <c>true</c> [automatic exposure].</param>
        /// <param name="integrationTime">The integration time.</param>
        /// <param name="whiteBalance">The white balance.</param>
        /// <param name="useHdr">if set to <c>true</c> [use HDR].</param>
        /// <exception cref="NotSupportedException"></exception>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        /// <exception cref="System.Exception"></exception>
        protected void StartMeasurement(double centerAz, double centerEl, double deltaAz, double deltaEl, TaskType taskType, RangeScanMode rangeScanMode, double distance, double resolutionAz, double resolutionEl, QualityType qualityType, bool doubleScan, bool applyRangeLimiterFilter, double minRange, double maxRange, string scanDataDestination, PictureResolution picResolution, bool autoExposure, TimeSpan integrationTime, WhiteBalance whiteBalance, bool useHdr)
        {
            // Every failure inside this block, including the checks below, is logged and rethrown
            // with its original stack. The finished message is written only when no exception
            // occurs.
            try
            {
                // Only the three range and image task types are accepted. Any other type raises a
                // warning notification and throws ArgumentOutOfRangeException before the device is
                // queried.
                if (taskType != TaskType.RangeScan && taskType != TaskType.AcquireImages && taskType != TaskType.RangeScanAndAcquireImages)
                {
                    RaiseNotificationEvent(NotificationCode.InternalError, NotificationCategory.ApplicationProgram, NotificationSeverity.Warning);
                    throw new ArgumentOutOfRangeException("taskType", taskType, string.Format("TaskType {0} not supported. ", taskType));
                }

                long systemTime;
                // The state is read once and tested in a fixed order. A remote cancellation
                // request throws ShuttingDownException without a notification. Then a faulted
                // state, a sensor that is not ready, and an EDM that is not ready each raise their
                // own notification before throwing.
                ScanControlState state = ScanControl.GetState(out systemTime);
                if (state.CheckFlag(ScanControlState.RemoteCancellationRequested))
                {
                    throw new ShuttingDownException();
                }
                if (state.CheckFlag(ScanControlState.Faulted))
                {
                    RaiseNotificationEvent(NotificationCode.InternalError, NotificationCategory.ApplicationProgram, NotificationSeverity.Critical);
                    throw new Exception("StartMeasurement: state faulted");
                }
                if (!state.CheckFlag(ScanControlState.SensorReady))
                {
                    RaiseNotificationEvent(NotificationCode.SENSOR_NOT_READY, NotificationCategory.ApplicationProgram, NotificationSeverity.Warning);
                    throw new Exception("StartMeasurement: sensor not ready");
                }
                if (!state.CheckFlag(ScanControlState.EdmReady))
                {
                    RaiseNotificationEvent(NotificationCode.EDM_NOT_READY, NotificationCategory.ApplicationProgram, NotificationSeverity.Warning);
                    throw new Exception("StartMeasurement: EDM not ready");
                }

                // The group starts empty and receives at most one range scan and then at most one
                // image scan. For RangeScanAndAcquireImages, the range scan therefore comes first.
                ActivityGroup activityGroup = new ActivityGroup("Activity Group", new List<Activity>());

                // Both activities share this window, built from the center direction and the
                // azimuth and elevation extents.
                Direction centerDirection = new Direction(centerAz, centerEl);
                HxWindow window = new HxWindow(centerDirection, deltaAz, deltaEl);

                if (taskType == TaskType.RangeScan || taskType == TaskType.RangeScanAndAcquireImages)
                {
                    RangeScan rangeScan = CreateRangeScanActivity(rangeScanMode, distance, resolutionAz, resolutionEl, qualityType,
                        doubleScan, window);

                    // The limiter is set only when requested; otherwise minRange and maxRange are
                    // not read.
                    if (applyRangeLimiterFilter)
                    {
                        rangeScan.SetRangeLimiterFilter(applyRangeLimiterFilter, minRange, maxRange);
                    }

                    /* get valid parameter set */
                    bool success = _scanParameterValidator.GetValidRangeScanParameters(rangeScan, true);
                    // The validator works on the range scan built above. When it reports failure,
                    // nothing is run and an exception is thrown.
                    if (!success)
                    {
                        throw new Exception("StartScan: No valid set of parameters could be found");
                    }

                    activityGroup.Add(rangeScan);
                }

                if (taskType == TaskType.AcquireImages || taskType == TaskType.RangeScanAndAcquireImages)
                {
                    ImageScan imageScan = CreateImageScanActivity(picResolution, autoExposure, integrationTime,
                    whiteBalance, useHdr,
                    window);

                    activityGroup.Add(imageScan);
                }
                // Success needs both a true result from Run and a non-empty execution context id
                // on the group; either failure throws. The destination string is wrapped in a
                // ScanStoreConnection, and the public overloads default it to "local".
                bool status = ScanControl.Run(activityGroup, new ScanStoreConnection(scanDataDestination));
                if (!status)
                {
                    throw new Exception("StartMeasurement: run failed");
                }
                if (activityGroup.LastExecutionContextId == Guid.Empty)
                {
                    throw new Exception("StartMeasurement: context empty");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Could not perform measurement. Fault: {0}", ex.Message);
                throw;
            }
            Console.WriteLine("StartMeasurement finished!");
        }

        /// <summary>
        /// Creates the image scan activity.
        /// </summary>
        /// <param name="picResolution">The pic resolution.</param>
        /// <param name="autoExposure">if set to <c>true</c> [automatic exposure].</param>
        /// <param name="integrationTime">The integration time.</param>
        /// <param name="whiteBalance">The white balance.</param>
        /// <param name="useHdr">if set to <c>true</c> [use HDR].</param>
        /// <param name="window">The window.</param>
        /// <returns></returns>
        protected static ImageScan CreateImageScanActivity(PictureResolution picResolution,
            bool autoExposure, TimeSpan integrationTime, WhiteBalance whiteBalance,
            bool useHdr, HxWindow window)
        {
            // HDR is chosen only when useHdr is true. The field of view is All when IsTargetAll
            // accepts the azimuth extent with a tolerance of 1e-06, and Window otherwise. The
            // numeric value of the picture resolution is passed for both integer arguments.
            ImageWhiteBalance imageWhiteBalance = EnumConverter.ConvertToImageWhiteBalance(whiteBalance);
            ImagingMode imagingMode = useHdr ? ImagingMode.HDR : ImagingMode.Standard;
            FieldOfViewType imageFieldOfView = LinePosTransform.IsTargetAll(window.DeltaAz, 1e-06) ? FieldOfViewType.All : FieldOfViewType.Window;
            ImageScan imageScan = new ImageScan(window, imageFieldOfView, (int)picResolution,
                (int)picResolution, true, autoExposure,
                integrationTime, imageWhiteBalance, imagingMode);
            return imageScan;
        }

        /// <summary>
        /// Creates the range scan activity.
        /// </summary>
        /// <param name="rangeScanMode">The range scan mode.</param>
        /// <param name="distance">The distance.</param>
        /// <param name="resolutionAz">The resolution az.</param>
        /// <param name="resolutionEl">The resolution el.</param>
        /// <param name="qualityType">Type of the quality.</param>
        /// <param name="doubleScan">if set to <c>true</c> [double scan].</param>
        /// <param name="window">The window.</param>
        /// <returns></returns>
        protected RangeScan CreateRangeScanActivity(RangeScanMode rangeScanMode, double distance,
            double resolutionAz, double resolutionEl, QualityType qualityType,
            bool doubleScan, HxWindow window)
        {
            // The field of view uses the same IsTargetAll test as image scans. Double scan, the
            // quality type and CubeMap are applied after construction. Nothing in this class
            // assigns CubeMap, so it stays false unless a subclass sets it.
            FieldOfViewType rangeFieldOfView = LinePosTransform.IsTargetAll(window.DeltaAz, 1e-06) ? FieldOfViewType.All : FieldOfViewType.Window;
            RangeScan rangeScan = new RangeScan(window, rangeFieldOfView, default(ResolutionType), rangeScanMode,
                distance, resolutionAz, resolutionEl, null);
            rangeScan.SetDoubleScan(doubleScan);
            rangeScan.SetScanModeParameters(null, qualityType, null, null);
            rangeScan.SetCubeMap(CubeMap);
            return rangeScan;
        }

        /// <summary>
        /// Gets the progress of the running scan or imaging in percent.
        /// </summary>
        /// <returns>Progress in percent</returns>
        public int GetProgress()
        {
            // Progress stays 0 unless a group is executing, the scanner is scanning or imaging,
            // and the group end is known. For example, GroupProgress 250 and GroupEnd 1000 give
            // (int)(100.0 * 250 / 1000) = 25. The cast truncates, so 999 of 1000 reports 99.
            int progress = 0;
            long systemTime;
            ScanControlState state = ScanControl.GetState(out systemTime);
            if (state.CheckFlag(ScanControlState.ExecutingActivityGroup))
            {
                if (state.CheckFlag(ScanControlState.Scanning) || state.CheckFlag(ScanControlState.Imaging))
                {
                    ScanControlProgress scanProgress = ScanControl.GetProgress();
                    long? groupEnd = scanProgress.GroupEnd;
                    if (groupEnd.HasValue)
                    {
                        progress = (int)(100.0 * scanProgress.GroupProgress / scanProgress.GroupEnd.Value);
                    }
                }
            }
            return progress;
        }

        /// <summary>
        /// Startss the imaging.
        /// </summary>
        /// <param name="centerAz">The center az.</param>
        /// <param name="centerEl">The center el.</param>
        /// <param name="deltaAz">The delta az.</param>
        /// <param name="deltaEl">The delta el.</param>
        /// <param name="resolution">The resolution.</param>
        /// <param name="autoExposure">if set to <c>true</c> [automatic exposure].</param>
        /// <param name="integrationTime">The integration time.</param>
        /// <param name="whiteBalance">The white balance.</param>
        /// <param name="useHdr">if set to <c>true</c> [use HDR].</param>
        public void StartImaging(double centerAz, double centerEl, double deltaAz, double deltaEl,
            PictureResolution resolution, bool autoExposure, TimeSpan integrationTime,
            WhiteBalance whiteBalance, bool useHdr)
        {
            // For AcquireImages, StartMeasurement never reads the range scan arguments: mode,
            // distance, steps, QualityType.Invalid and filter limits. The destination is fixed to
            // "local".
            StartMeasurement(centerAz, centerEl, deltaAz, deltaEl, TaskType.AcquireImages, RangeScanMode.LargeArea, 0, 0, 0, 
                QualityType.Invalid, false, false, 0, 1200, "local",
                resolution, autoExposure, integrationTime, whiteBalance, useHdr);
        }

        #endregion

        #region stop/pause/resume
        /// <summary>
        /// Stop the scan/image process.
        /// </summary>
        public void Stop()
        {
            Console.WriteLine("Stop:");
            // Cancel, Suspend and Resume are forwarded directly to the scan control.
            // GetScannerState reports a suspended group as Paused only when neither Calculating
            // nor Imaging is also set.
            ScanControl.Cancel();
        }

        /// <summary>
        /// Pause the process.
        /// </summary>
        public void Pause()
        {
            Console.WriteLine("Pause:");
            ScanControl.Suspend();
        }

        /// <summary>
        /// Resume the process.
        /// </summary>
        public void Resume()
        {
            Console.WriteLine("Resume:");
            ScanControl.Resume();
        }
        #endregion

        #region state / progress
        /// <summary>
        /// Determines whether the scanner shutter is in sync to the scanner head.
        /// </summary>
        /// <returns>true if in sync, otherwise false</returns>
        public bool GetSynchState()
        {
            // The result is taken directly from the scan control, with no state check.
            return ScanControl.GetSynchState();
        }

        /// <summary>
        /// Gets the scanner state.
        /// </summary>
        /// <returns>ScannerState</returns>
        public ScannerState GetScannerState()
        {
            // Faulted takes precedence over every other flag. For example, an executing group with
            // both Imaging and Suspended set reports Imaging. One with SensorReady and
            // ColdStartInProgress set reports PreparingScan even if Scanning is also set.
            long systemTime;
            ScanControlState state = ScanControl.GetState(out systemTime);
            if (state.CheckFlag(ScanControlState.Faulted))
            {
                return ScannerState.Failure;
            }
            if (state.CheckFlag(ScanControlState.ExecutingActivityGroup))
            {
                // Order of state flags is important!
                if (state.CheckFlag(ScanControlState.Calculating))
                {
                    return ScannerState.Calculating;
                }
                if (state.CheckFlag(ScanControlState.Imaging))
                {
                    return ScannerState.Imaging;
                }
                if (state.CheckFlag(ScanControlState.Suspended))
                {
                    return ScannerState.Paused;
                }
                if (state.CheckFlag(ScanControlState.CalibratingTiltSensor))
                {
                    return ScannerState.CalibratingTiltSensor;
                }
                // PreparingScan needs both flags. A cold start without a ready sensor falls
                // through to the Scanning or Running checks.
                if (state.CheckFlag(ScanControlState.SensorReady) &&
                    state.CheckFlag(ScanControlState.ColdStartInProgress))
                {
                    return ScannerState.PreparingScan;
                }
                if (state.CheckFlag(ScanControlState.Scanning))
                {
                    return ScannerState.Scanning;
                }
                return ScannerState.Running;
            }
            // Outside an executing group, the combined SensorReady, EdmReady and CameraInitialized
            // mask is passed to CheckFlag as one value. If CheckFlag does not report it, the
            // scanner counts as Initializing.
            if (state.CheckFlag(ScanControlState.SensorReady | ScanControlState.EdmReady | ScanControlState.CameraInitialized))
            {
                return ScannerState.Ready;
            }
            return ScannerState.Initializing;
        }

        /// <summary>
        /// Get scan result from last scan (scan or both).
        /// </summary>
        /// <returns>
        /// The result of a scan; null if there is no
        /// scan (maybe process is still running)
        /// </returns>
        public IScanResult GetLastScanResult()
        {
            // The reported firmware number is parsed with System.Version, which throws on a string
            // it cannot parse. At version 1.97 or later, the last result is found through its info
            // record. Below that, the last results dictionary is searched.
            if (new Version(ScanControl.GetSystemInfo().FirmwareNr) >= new Version(1, 97))
            {
                var resultInfo = ScanControl.GetLastScanResultInfo();
                if (resultInfo == null)
                {
                    return null;
                }
                // If the result is on another address than the current store, ScanStore is
                // replaced by a store for that address. Later calls such as GetProjectSize and
                // InitProject then use the replacement.
                if (!ScanStore.GetUri().Contains(resultInfo.Address))
                {
                    ScanStore = ScanStoreFactory.Create(resultInfo.Address);
                }
                var pi = ScanStore.GetProjectInfo(resultInfo.ProjectId);
                // A result qualifies only if it is a RangeScanResult with at least one scanned
                // line, is not in image scan mode, and carries the id from the info record. The
                // first qualifying result is wrapped with its activity and the project's scanner
                // type.
                var scans = ScanStore.GetResults(resultInfo.ProjectId, resultInfo.SetupId).Where(
                    x => {
                        return x is RangeScanResult &&
                        ((RangeScanResult)x).NumScannedLines > 0 &&
                        ((RangeScanResult)x).ScanMode != Alrinor.Scanning.Data.ScanMode.Image &&
                        x.Id == resultInfo.Id;
                    });
                if (scans.Any())
                {
                    var scan = scans.FirstOrDefault();
                    return new ScanResultImpl(scan as RangeScanResult,
                        ScanStore.GetActivity(scan.ProjectId, scan.ActivityId),
                        pi.ScannerType);
                }
                return null;
            }
            Dictionary<Guid, Result> results = ScanControl.GetLastResults();
            if (results == null)
            {
                return null;
            }
            // Only the first RangeScanResult among the dictionary's values is used. Its id is
            // looked up in the scanner data results for its project and setup, and the last match
            // is returned, or null if none matches.
            foreach (Result i in results.Values)
            {
                RangeScanResult scanResult = i as RangeScanResult;
                if (scanResult != null)
                {
                    // there can be more than one scan of same type (e.g. left/right)
                    return ScannerData.GetScanResults(scanResult.ProjectId, scanResult.SetupId).LastOrDefault(
                        x => x.Id == scanResult.Id);
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the last target result.
        /// </summary>
        /// <returns>Target Result or Null</returns>
        public ITargetResult GetLastTargetResult()
        {
            // This follows the older scan result path. The first TargetScanResult in the last
            // results sets the project, setup and id. The method returns null when the dictionary
            // is null or holds no target result.
            Dictionary<Guid, Result> results = ScanControl.GetLastResults();
            if (results == null)
            {
                return null;
            }
            foreach (Result i in results.Values)
            {
                TargetScanResult targetScanResult = i as TargetScanResult;
                if (targetScanResult != null)
                {
                    // there can be more than one scan of same type (e.g. left/right)
                    return ScannerData.GetTargetResults(targetScanResult.ProjectId, targetScanResult.SetupId).LastOrDefault(
                        x => { return x.Id == targetScanResult.Id; });
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the last image result.
        /// </summary>
        /// <returns>ImageScan or Null</returns>
        public IImageResult GetLastImageResult()
        {
            // This uses the same lookup as the target results, keyed on the first ImageScanResult,
            // and takes the last matching image result from the scanner data.
            Dictionary<Guid, Result> results = ScanControl.GetLastResults();
            if (results == null)
            {
                return null;
            }
            foreach (Result i in results.Values)
            {
                ImageScanResult imageScanResult = i as ImageScanResult;
                if (imageScanResult != null)
                {
                    // there can be more than one image result
                    return ScannerData.GetImageResults(imageScanResult.ProjectId, imageScanResult.SetupId).LastOrDefault(
                        x => { return x.Id == imageScanResult.Id; });
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the current azimuth angle.
        /// </summary>
        /// <returns></returns>
        public double GetCurrentAzimuthAngle()
        {
            // Each call first moves the camera to 0 rad on Face2, so reading the angle moves
            // hardware. A null direction returns 0.0, the same value as a real azimuth of zero.
            InitScannerHardware();

            Tuple<Direction, Face> laserDirection = ScanControl.GetCurrentLaserDirection();
            if (laserDirection == null)
            {
                return 0.0;
            }
            return laserDirection.Item1.Az;
        }

        /// <summary>
        /// Initializes the scanner hardware.
        /// </summary>
        private void InitScannerHardware()
        {
            // The camera is always sent to the same position and face, whatever its current state.
            ScanControl.MoveCamera(AngleFunctions.Deg2Rad(0), Face.Face2);
        }

        /// <summary>
        /// Moves to azimuth position.
        /// </summary>
        /// <param name="azimuthAngle">The azimuth angle.</param>
        public void MoveToAzimuthPosition(double azimuthAngle)
        {
            // Elevation is fixed at 0 rad and Face1 is used. The azimuth goes into Direction
            // unchanged, so it must use the same unit as centerAz in the scan methods.
            Direction direction = new Direction(azimuthAngle, AngleFunctions.Deg2Rad(0));
            ScanControl.MoveLaser(direction, Face.Face1);
        }

        /// <inheritdoc/>
        public IPowerInfo GetPowerInfo()
        {
            // Each call wraps a fresh power reading from the device.
            return new PowerInfoImpl(ScanControl.GetPowerInfo());
        }

        /// <inheritdoc/>
        public TiltCompensation GetTiltCompensation()
        {
            // The device's tilt compensation setting is converted to the API enum.
            ScannerConfiguration scannerConfig = ScanControl.GetConfiguration();
            return EnumConverter.ConvertToApiTiltCompensation(scannerConfig.TiltCompensation);
        }

        /// <inheritdoc/>
        public void SetTiltCompensation(TiltCompensation tiltCompensation)
        {
            // This is a read-modify-write: the whole configuration is fetched, one field is
            // changed, and the whole configuration is sent back, so other settings keep their
            // current device values.
            ScannerConfiguration scannerConfig = ScanControl.GetConfiguration();
            scannerConfig.TiltCompensation = EnumConverter.ConvertFromApiTiltCompensation(tiltCompensation);
            ScanControl.SetConfiguration(scannerConfig);
        }

        /// <inheritdoc/>
        public bool GetCancelScanWhenTiltOutOfRange()
        {
            ScannerConfiguration scannerConfig = ScanControl.GetConfiguration();
            return scannerConfig.CancelScanWhenTiltOutOfRange;
        }

        /// <inheritdoc/>
        public void SetCancelScanWhenTiltOutOfRange(bool value)
        {
            // This uses the same read-modify-write as SetTiltCompensation, so only the
            // cancel-on-tilt flag changes.
            ScannerConfiguration scannerConfig = ScanControl.GetConfiguration();
            scannerConfig.CancelScanWhenTiltOutOfRange = value;
            ScanControl.SetConfiguration(scannerConfig);
        }

        /// <inheritdoc/>
        public IScannerInfo GetScannerInfo()
        {
            // A new info object is built on each call, using the address found by Connect.
            SystemInfo info = ScanControl.GetSystemInfo();
            ScannerInfoImpl scannerInfo = new ScannerInfoImpl(info, Address);
            return scannerInfo;
        }
        #endregion

        #region features

        /// <summary>
        /// Scanner mode feature check.
        /// </summary>
        /// <param name="scanMode">The scan mode.</param>
        /// <exception cref="System.NotSupportedException"></exception>
        protected void ScanModeFeatureCheck(ScanMode scanMode)
        {
            // Range mode needs HasRangeMode, and both MediumRange and LongRange need
            // HasLongRangeMode. Any other mode passes without a check.
            if (scanMode == ScanMode.Range && !ScannerFeatures.HasRangeMode)
            {
                RaiseNotificationEvent(NotificationCode.INVALID_RANGE_SCAN_MODE, NotificationCategory.ApplicationProgram,
                    NotificationSeverity.Error);
                throw new NotSupportedException("Scanner type does not have range mode");
            }
            if (scanMode == ScanMode.MediumRange || scanMode == ScanMode.LongRange)
            {
                if (!ScannerFeatures.HasLongRangeMode)
                {
                    RaiseNotificationEvent(NotificationCode.INVALID_LONG_RANGE_SCAN_MODE, NotificationCategory.ApplicationProgram,
                        NotificationSeverity.Error);
                    throw new NotSupportedException("Scanner type does not have long range mode");
                }
            }
        }

        /// <summary>
        /// Scanner resolution feature check.
        /// </summary>
        /// <param name="scanResolution">The scan resolution.</param>
        /// <exception cref="System.NotSupportedException"></exception>
        protected void ScanResolutionFeatureCheck(ScanResolution scanResolution)
        {
            // Only Res0mm8At10m is gated; every other resolution passes.
            if (scanResolution == ScanResolution.Res0mm8At10m && !ScannerFeatures.HasResolution0mm8At10m)
            {
                RaiseNotificationEvent(NotificationCode.INVALID_RESOLUTION008_SCAN_MODE, NotificationCategory.ApplicationProgram,
                    NotificationSeverity.Error);
                throw new NotSupportedException("Scanner type does not have resolution 0.8mm@10m");
            }
        }

        /// <summary>
        /// Scanner sensitivity feature check.
        /// </summary>
        /// <param name="scanSensitivity">The scan sensitivity.</param>
        /// <exception cref="System.NotSupportedException">
        /// Scanner type does not have sensitivity
        /// </exception>
        protected void SensitivityFeatureCheck(ScanSensitivity scanSensitivity)
        {
            // Any sensitivity, Normal included, fails when the scanner has no sensitivity support.
            // High additionally needs HasSensitivityHigh.
            if (!ScannerFeatures.HasSensitivity)
            {
                RaiseNotificationEvent(NotificationCode.INVALID_LONG_RANGE_SENSITIVITY, NotificationCategory.ApplicationProgram,
                    NotificationSeverity.Error);
                throw new NotSupportedException("Scanner type does not have sensitivity");
            }
            if (scanSensitivity == ScanSensitivity.High && !ScannerFeatures.HasSensitivityHigh)
            {
                RaiseNotificationEvent(NotificationCode.INVALID_LONG_RANGE_SENSITIVITYHIGH, NotificationCategory.ApplicationProgram,
                    NotificationSeverity.Error);
                throw new NotSupportedException("Scanner type does not have sensitivity high");
            }
        }

        /// <summary>
        /// Check scan settings (scan resolution, scan quality)
        /// </summary>
        /// <param name="scanResolution">Scan resolution</param>
        /// <param name="scanQuality">Scan quality</param>
        /// <returns>Scan quality tested as applicable for selected scan resolution</returns>
        public ScanQuality CheckQualitySetting(ScanResolution scanResolution, ScanQuality scanQuality)
        {
            // The quality feature check runs even for Custom, which is then returned unchanged.
            QualityFeatureCheck();

            if (scanResolution == ScanResolution.Custom)
            {
                return scanQuality;
            }

            ResolutionType resolutionType = ScanResultImpl.ConvertToResolutionType(scanResolution);
            // The TSP1000 table value is read as meters and paired with a 10 m distance to form
            // the angular resolution tested below.
            AngularResolution angularResolution = new AngularResolution(
                Distance.FromMeters(QualityCalulationsFactory.Create(ScannerType.TSP1000).GetResolution(resolutionType)),
                Distance.FromMeters(10));

            int profile = ScanResultImpl.ConvertToQualityProfile(scanQuality);
            // The loop body is empty: the condition retests the quality type, and the update
            // lowers the profile by one until the result is no longer Invalid. Example: if the
            // quality maps to profile 3 and only profile 2 is valid in Speed mode, profile drops
            // once and the quality for profile 2 is returned.
            for (RangeScanMode rangeScanMode = EnumConverter.ConvertToRangeScanMode(ScanMode.Speed);
                QualityCalulationsFactory.Create(ScannerType.TSP1000).GetQualityType(profile, angularResolution, rangeScanMode) == QualityType.Invalid;
                profile--)
            {
                // empty loop body
            }
            return ScanResultImpl.ConvertToScanQuality(profile);
        }

        /// <summary>
        /// Scanner quality feature check.
        /// </summary>
        /// <exception cref="System.NotSupportedException"></exception>
        protected void QualityFeatureCheck()
        {
            if (!ScannerFeatures.HasQuality)
            {
                RaiseNotificationEvent(NotificationCode.NOT_SUPPORTED_SCAN_QUALITY, NotificationCategory.ApplicationProgram, NotificationSeverity.Error);
                throw new NotSupportedException("Scanner type does not have quality");
            }
        }

        /// <summary>
        /// Check scan setting (scan resolution)
        /// </summary>
        /// <param name="scanMode">Scan mode</param>
        /// <param name="scanResolution">Scan resolution</param>
        /// <returns>Scan resolution tested as applicable for selected scan mode</returns>
        public ScanResolution CheckResolutionSetting(ScanMode scanMode, ScanResolution scanResolution)
        {
            // Custom returns before any feature check, so it is accepted even on a scanner that
            // would fail those checks.
            if (scanResolution == ScanResolution.Custom)
            {
                return scanResolution;
            }

            ScanModeFeatureCheck(scanMode);
            ScanResolutionFeatureCheck(scanResolution);
            // Normal sensitivity is the reference for the search. This check still throws when the
            // scanner has no sensitivity support.
            SensitivityFeatureCheck(ScanSensitivity.Normal);

            ResolutionType resolutionType = ScanResultImpl.ConvertToResolutionType(scanResolution);
            int profile = ScanResultImpl.ConvertToQualityProfile(ScanSensitivity.Normal);
            // The profile stays fixed while the resolution type is loosened one step for each
            // failed check. Example: if FocusPoint is Invalid and Angular5mm is valid,
            // resolutionType becomes Angular5mm and is converted back to a ScanResolution.
            for (RangeScanMode rangeScanMode = EnumConverter.ConvertToRangeScanMode(scanMode);
                QualityCalulationsFactory.Create(ScannerType.TSP1500).GetQualityType(profile,
                ConvertToAngularResolution(resolutionType), rangeScanMode) == QualityType.Invalid;
                resolutionType = ConvertToLessRestrictiveResolution(resolutionType))
            {
                // empty loop body
            }
            return ScanResultImpl.ConvertToScanResolution(resolutionType);
        }

        private static AngularResolution ConvertToAngularResolution(ResolutionType resolutionType)
        {
            // The TSP1500 table value for the type is read as meters and paired with 10 m. The
            // resolution and sensitivity checks both use this helper.
            AngularResolution angularResolution = new AngularResolution(
                Distance.FromMeters(QualityCalulationsFactory.Create(ScannerType.TSP1500).GetResolution(resolutionType)),
                Distance.FromMeters(10));
            return angularResolution;
        }

        private static ResolutionType ConvertToLessRestrictiveResolution(ResolutionType resolutionType)
        {
            // The steps are FocusPoint to Angular5mm to Angular10mm to Angular20mm, and
            // Angular30mm to Angular8mm. Angular20mm, Applied1mm, Angular8mm and any unlisted type
            // throw ArgumentException. CheckResolutionSetting therefore ends in an exception when
            // no step along its chain is valid.
            ResolutionType newResultionType = resolutionType;
            switch (newResultionType)
            {

                case ResolutionType.FocusPoint:
                    return ResolutionType.Angular5mm;

                case ResolutionType.Angular5mm:
                    return ResolutionType.Angular10mm;

                case ResolutionType.Angular10mm:
                    return ResolutionType.Angular20mm;

                case ResolutionType.Angular20mm:
                    throw new ArgumentException("Resolution type already valid");

                case ResolutionType.Applied1mm:
                    throw new ArgumentException("Resolution type already valid");

                case ResolutionType.Angular8mm:
                    throw new ArgumentException("Resolution type already valid");

                case ResolutionType.Angular30mm:
                    return ResolutionType.Angular8mm;

                default:
                    throw new ArgumentException("Unknown resolution type");
            }
        }

        /// <summary>
        /// Check scan settings (scan mode, scan resolution, scan sensitivity)
        /// </summary>
        /// <param name="scanMode">Scan mode</param>
        /// <param name="scanResolution">Scan resolution</param>
        /// <param name="scanSensitivity">Scan sensitivity</param>
        /// <returns>Scan sensitivity tested as applicable for selected scanMode and scan resolution</returns>
        public ScanSensitivity CheckSensitivitySetting(ScanMode scanMode, ScanResolution scanResolution, ScanSensitivity scanSensitivity)
        {
            // The mode check comes before the Custom shortcut, so an unsupported mode throws even
            // for Custom resolution, unlike in CheckResolutionSetting.
            ScanModeFeatureCheck(scanMode);
            if (scanResolution == ScanResolution.Custom)
            {
                return scanSensitivity;
            }
            ScanResolutionFeatureCheck(scanResolution);
            // High is lowered to Normal without a notification when the scanner lacks high
            // sensitivity. SensitivityFeatureCheck still throws if the scanner has no sensitivity
            // at all.
            if (scanSensitivity == ScanSensitivity.High && !ScannerFeatures.HasSensitivityHigh)
            {
                scanSensitivity = ScanSensitivity.Normal;
            }
            SensitivityFeatureCheck(scanSensitivity);

            ResolutionType resolutionType = ScanResultImpl.ConvertToResolutionType(scanResolution);
            AngularResolution angularResolution = ConvertToAngularResolution(resolutionType);

            int profile = ScanResultImpl.ConvertToQualityProfile(scanSensitivity);
            // This is the same empty-body search as CheckQualitySetting, but with the TSP1500
            // calculation and the requested mode. The profile drops by one until the quality type
            // is valid, and that profile's sensitivity is returned.
            for (RangeScanMode rangeScanMode = EnumConverter.ConvertToRangeScanMode(scanMode);
                QualityCalulationsFactory.Create(ScannerType.TSP1500).GetQualityType(profile, angularResolution, rangeScanMode) == QualityType.Invalid;
                profile--)
            {
                // empty loop body
            }
            return ScanResultImpl.ConvertToScanSensitivity(profile);
        }

        #endregion

        #region target
        /// <summary>
        /// Start a target scan with the values provided in the target information object.
        /// </summary>
        /// <param name="targetName">Name of target</param>
        /// <param name="targetTypeName">Type name of target</param>
        /// <param name="fitType">Type of target fit.</param>
        /// <param name="targetDiameter">Diameter of target</param>
        /// <param name="face">The face.</param>
        /// <param name="centerAz">The center az.</param>
        /// <param name="centerEl">The center el.</param>
        /// <param name="guessDistance">The guess distance.</param>
        /// <exception cref="System.Exception">
        /// StartTargetScan: state faulted
        /// or
        /// StartTargetScan: sensor not ready
        /// or
        /// StartTargetScan: EDM not ready
        /// or
        /// StartTargetScan: run failed
        /// or
        /// StartTargetScan: context empty
        /// </exception>
        public void StartTargetScan(string targetName, string targetTypeName,
            FitType fitType, double targetDiameter,
            Alrinor.Scanning.ScannerAPI.Data.Face face,
            double centerAz, double centerEl, double guessDistance)
        {
            // Unlike StartMeasurement, there is no remote cancellation check, and the not-ready
            // notifications use Error rather than Warning severity. Any exception is logged and
            // rethrown.
            try
            {

                long systemTime;
                ScanControlState state = ScanControl.GetState(out systemTime);
                if (state.CheckFlag(ScanControlState.Faulted))
                {
                    RaiseNotificationEvent(NotificationCode.InternalError, NotificationCategory.ApplicationProgram, NotificationSeverity.Critical);
                    throw new Exception("StartTargetScan: state faulted");
                }
                if (!state.CheckFlag(ScanControlState.SensorReady))
                {
                    RaiseNotificationEvent(NotificationCode.SENSOR_NOT_READY, NotificationCategory.ApplicationProgram, NotificationSeverity.Error);
                    throw new Exception("StartTargetScan: sensor not ready");
                }
                if (!state.CheckFlag(ScanControlState.EdmReady))
                {
                    RaiseNotificationEvent(NotificationCode.EDM_NOT_READY, NotificationCategory.ApplicationProgram, NotificationSeverity.Error);
                    throw new Exception("StartTargetScan: EDM not ready");
                }

                // The expected target position lies at guessDistance along the center direction.
                // The API fit type and face are converted to scanning enums, and the target scan
                // uses RangeScanMode.LargeArea.
                Direction targetCenter = new Direction(centerAz, centerEl);
                Vector guessTargetCenter = Vector.FromDirDist(targetCenter, guessDistance);
                TargetFitType targetFitType = EnumConverter.ConvertToTargetFitType(fitType);
                Target target = new Target(targetName, targetTypeName, targetFitType, targetDiameter);
                Face ivFace = EnumConverter.ConvertFromApiFace(face);
                TargetScan targetScan = new TargetScan(target, ivFace, guessTargetCenter, RangeScanMode.LargeArea);
                ActivityGroup activityGroup = new ActivityGroup("Target Scan", targetScan);

                // Run is called without a store connection. Success again needs a true result and
                // a non-empty execution context id.
                bool status = ScanControl.Run(activityGroup);
                if (!status)
                {
                    throw new Exception("StartTargetScan: run failed");
                }
                if (activityGroup.LastExecutionContextId == Guid.Empty)
                {
                    throw new Exception("StartTargetScan: context empty");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Could not perform target scan. Fault: {0}", ex.Message);
                throw;
            }
            Console.WriteLine("StartTargetScan finished!");
        }
        #endregion

        #region enums
        /// <summary>
        /// Every call to this method in this class comes directly before a throw, so subscribers to
        /// NotificationEvent hear of a failure before the exception reaches the caller.
        /// </summary>
        private void RaiseNotificationEvent(NotificationCode code, NotificationCategory category, NotificationSeverity severity)
        {
            NotificationEvent.Emit(new Notification(code, category, severity));
        }
        #endregion



    }
}
