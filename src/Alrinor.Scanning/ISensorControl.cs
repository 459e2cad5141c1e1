using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning
{
    /// <summary>
    /// movement details such as lock axis, synchron movement, fast mode
    /// </summary>
    [Flags]
    public enum MoveModes
    {
        None       = 0,
        FastMove   = 1,
        Synchron   = 2,
        LockAzAxis = 4,
        LockElAxis = 8,
        Precise    = 16,
        Restore    = 32,
        Actual     = 64,
        Tel        = 128,
        MoveClient = 256,
        Normal        = None,
        ElevationOnly = LockAzAxis,
        Fine          = Precise
    }

    /// <summary>
    /// state of the sensor control
    /// </summary>
    public enum SensorControlState
    {
        Created,
        Initializing,
        SensorInitialized,
        Idle,
        Moving,
        SuspendingScan,
        ScanSuspended,
        ResumingScan,
        InitScanning,
        Scanning,
        Imaging,
        SuspendingImaging,
        ImagingSuspended,
        ResumingImaging,
        BearingProblem,
        SensorStreamBufferFull,
        Canceling,
        Faulted,
        PrismDetected,
        Rotating,
        Measuring,
        Disconnected = Created,
        Connecting = Initializing,
        Connected = SensorInitialized,
        Ready = Idle,
        InternalIdle = Idle,
        HardwareReady = Idle,
        InstrumentReadyToScan = Idle,
        MeasurementReady = Idle,
        High = Idle,
        CommunicationEstablished = Idle,
        ScanSensorPrepareBusy = InitScanning,
        ScanningRecording = Scanning,
        ScanningPaused = ScanSuspended,
        ImagingRecording = Imaging,
        ImagingPaused = ImagingSuspended
    }

    /// <summary>
    /// the sensor control encapsulates all smart sensor functionality
    /// such as scanning and imaging
    /// </summary>
    /// <remarks>
    /// There are two states that need some attention for implementing a correct
    /// suspend/resume scenario: The states 'ScanSuspended', as well as the state
    /// 'ImagingSuspended' signal this difference: The method chains for suspend
    /// Imaging and suspend Scan are different and require two differnt sequences
    /// for proper resume. This includes application code that asks the sensor
    /// to move into a cerainy state.
    /// If using 'Suspend' and then 'Resume', everything is done automatically.
    /// The application programmer must take care of this.
    /// </remarks>
    public interface ISensorControl : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        void Initialize();

        /// <summary>
        /// gets the current state the sensor is in
        /// </summary>
        /// <remarks>
        /// This includes only controlled actions. If an uncontrolled action
        /// Takes place (an exception), the sensor may be in a different state.
        /// </remarks>
        SensorControlState State { get; }

        /// <summary>
        /// Gets the last error (null if OK)
        /// </summary>
        Exception LastError { get; }

        /// <summary>
        /// moves the Laser/Camera system
        /// </summary>
        /// <param name="direction">target position</param>
        /// <param name="face">face to use</param>
        /// <param name="mode">movement details such as lock axis, synchron movement, fast mode</param>
        void MoveLaser(SensorDirection direction, Face face, MoveModes mode = MoveModes.None);

        void MoveCamera(SensorDirection direction, Face face, MoveModes mode = MoveModes.None);

        void Rotate(double azVelocity, double elVelocity);

        void StopRotate();

        /// <summary>
        /// Applies default movements velocities and moves to home position (-200gon,0gon)
        /// </summary>
        void MoveToHomePosition();

        /// <summary>
        /// Creates the device specific scan parameters from the given generic scan parameters (in angle values)
        /// </summary>
        /// <param name="centerAz">The coordinate of the window which is direct steered (can be az or el)</param>
        /// <param name="centerEl">The coordinate of the window which is scan steered (can be el or az)</param>
        /// <param name="deltaAz">The delta of the window which is direct steered (can be az or el)</param>
        /// <param name="deltaEl">The delta of the window which is scan steered (can be el or az)</param>
        /// <param name="numAz">The number of scanlines for the window which is direct steered (can be az or el)</param>
        /// <param name="numEl">The number of scanlines for the window which is scan steered (can be el or az)</param>
        /// <param name="forcedScanMode">if not null, the specified mode will be enforced, otherwise the default scan mode will be used</param>
        /// <param name="forcedQualityType">if not null, this quality type will be forced instead of the default value (the default value depends on the given scanMode)</param>
        /// <param name="forcedElSpeed">if set, the elspeed will be forced to this value, otherwise it will be read from the option (fast or normal move)</param>
        /// <param name="oriScanElevationOffset">if set, the normal and fast el speed becomes ignored and the method uses a quality dependant el speed</param>
        ScanParameter GetRawScanParameter(
            double centerAz,
            double centerEl,
            double deltaAz,
            double deltaEl,
            int numAz,
            int numEl,
            ScanMode? forcedScanMode,
            QualityType? forcedQualityType,
            double? forcedElSpeed,
            double? oriScanElevationOffset);

        /// <summary>
        /// Determines the scanning parameters that are going to be passed to a RangeScan
        /// </summary>
        /// <param name="window">window in which the values are measured (with tilt and orientation correction)</param>
        /// <param name="scanFace">scanFace to use</param>
        /// <param name="numAz">the number of values per line</param>
        /// <param name="numEl">the number of lines</param>
        /// <param name="tiltCorrected">work with tilt corrected values.</param>
        /// <param name="forcedScanMode">if not null, the specified mode will be enforced, otherwise the default scan mode will be used</param>
        /// <param name="forcedQualityType">if not null, this quality type will be forced instead of the default value (the default value depends on the given scanMode)</param>
        /// <param name="forcedElSpeed">if set, the elspeed will be forced to this value, otherwise it will be read from the option (fast or normal move)</param>
        /// <param name="rangeFilter">if not null, the values for the MinRange, MaxRange and High Speed Filter are forced, otherwise the software default values (SingleRangeFilter, Bypass) are written</param>
        /// <param name="applyTraceFilter">if TRUE, uses appropriate high speed filter settings for the window, else no filter is used</param>
        /// <param name="doubleScan">if double scan, reduced scan window to fit raw window to allow very high quality setting</param>
        ScanParameter GetRangeScanParameter(
            SensorWindow window,
            Face scanFace,
            int numAz,
            int numEl,
            bool tiltCorrected,
            ScanMode? forcedScanMode,
            QualityType? forcedQualityType,
            RangeScanMode? rangeScanMode,
            double? forcedElSpeed = null,
            RangeFilter rangeFilter = null,
            bool applyTraceFilter = true,
            bool doubleScan = false);    

        /// <summary>
        /// Determines the scan parameters that are going to be passed to ProfilerScan
        /// </summary>
        /// <param name="centerEl">the central elevation (normal dependent coordinate system)</param>
        /// <param name="deltaEl">the width of the elevation</param>
        /// <param name="numEl">the number of lines</param>
        /// <param name="forcedQualityType">if not null, this quality type will be forced instead of the default value (the default value depends on the given scanMode)</param>
        /// <param name="forcedElSpeed">if set, the elspeed will be forced to this value, otherwise it will be read from the option (fast or normal move)</param>
        /// <param name="rangeFilter">if not null, the values for the MinRange, MaxRange and High Speed Filter are forced, otherwise the software default values (SingleRangeFilter, Bypass) are written</param>
        ScanParameter GetProfilerScanParameter(double centerEl,
            double deltaEl,
            int numEl,
            QualityType? forcedQualityType,
            double? forcedElSpeed,
            RangeFilter rangeFilter);

        /// <summary>
        /// starts a high speed scan
        /// </summary>
        /// <param name="scanParameters">from CalculateParameters</param>
        /// <param name="progress">progress information</param>
        /// <param name="cancellationToken">allows for cancellation</param>
        /// <param name="dataSink">target for data stream</param>
        /// <returns>Scan statistics, like data size and duration</returns>
        Task<ScanStatistics> StartScan(
            ScanParameter scanParameters,
            Progress progress,
            ICancellationTokenEx cancellationToken,
            IScanLineObserver dataSink);

        /// <summary>
        /// gets the imaging parameters for a specific window
        /// </summary>
        /// <param name="window">target window</param>
        /// <param name="compressed">image compressed (jpeg), or raw</param>
        /// <param name="width">pixel width</param>
        /// <param name="height">pixel height</param>
        /// <param name="exposure">exposure time</param>
        /// <param name="tiltCorrected">tilt corrected image - normal</param>
        /// <param name="whiteBalance">shall whitebalance be done in this image grabe - normal</param>
        /// <param name="imagingMode">in FAST mode the cam is turned during imaging in slow mode the cam is first stopped, than images are taken and the the cam is turned</param>
        ImagingParameter GetImagingParameter(
            SensorWindow window,
            bool compressed,
            int width,
            int height,
            TimeSpan exposure,
            bool tiltCorrected,
            ImageWhiteBalance whiteBalance,
            ImagingMode imagingMode);

        /// <summary>
        /// Gets the imaging parameters for the extension camera
        /// </summary>
        ImagingExtCamParameter GetImagingExtCamParameter(
            SensorWindow window, 
            TimeSpan exposure);

        /// <summary>
        /// starts capture and recording of snapshot images
        /// </summary>
        /// <param name="imagingParameters">
        /// from GetImagingParameter, determines window and capture parameters
        /// </param>
        /// <param name="progress">progress information</param>
        /// <param name="cancellationToken">cancellation token</param>
        /// <param name="dataSink">place where image stream arrives</param>
        Task StartImaging(
            ImagingParameter imagingParameters,
            Progress progress,
            ICancellationTokenEx cancellationToken,
            IObserver<IImageContainerWithPinholeModel> dataSink);

        /// <summary>
        /// starts capture and recording of an extension camera image
        /// </summary>
        /// <param name="imagingParameters">
        /// from GetImagingParameter, determines window and capture parameters
        /// </param>
        /// <param name="progress">progress information</param>
        /// <param name="cancellationToken">cancellation token</param>
        /// <param name="dataSink">place where image stream arrives</param>
        Task StartImagingExtCam(
            ImagingExtCamParameter imagingParameters,
            Progress progress,
            ICancellationTokenEx cancellationToken,
            IObserver<IImageContainerWithFisheyeModel> dataSink);

        /// <summary>
        /// gets raw distance values (nanoseconds)
        /// </summary>
        /// <param name="direction">sensor position</param>
        /// <param name="face">face to measure with</param>
        /// <param name="numSamples">number of distance values to measure</param>
        SensorVector[] GetDistance(SensorDirection direction, Face face, int numSamples, ICancellationTokenEx cancellationToken);

        /// <summary>
        /// gets the direction the laser is currently at
        /// </summary>
        /// <param name="face">reports current face</param>
        /// <returns>current direction</returns>
        SensorDirection GetLaserDirection(out Face face);

        /// <summary>
        /// gets the direction the camera is currently at
        /// </summary>
        /// <param name="face">reports current face</param>
        /// <returns>current direction</returns>
        SensorDirection GetCameraDirection(out Face face);

        /// <summary>
        /// Returns the Version object with the system/opto/production board revision
        /// </summary>
        Version GetHardwareRevision();

        /// <summary>
        /// Waits until the laser is ready to start a measurement.
        /// </summary>
        /// <param name="cancelation">cancelation object</param>
        void WaitForLaserReady(ICancellationTokenEx cancelation);

        /// <summary>
        /// Check if the Prism loss detection is still working
        /// </summary>
        /// <returns>true for success otherwise false</returns>
        bool CheckNadir();

        /// <summary>
        /// Calibrate the fine index for tilt sensors
        /// </summary>
        /// <param name="lenghtIndex">lenghtIndex</param>
        /// <param name="crossIndex">crossIndex</param>
        void CalibrateTiltSensorFineIndex(out double lenghtIndex, out double crossIndex);

        /// <summary>
        /// Get the fine index from the tilt sensors.
        /// </summary>
        /// <param name="lenghtIndex">lenghtIndex</param>
        /// <param name="crossIndex">crossIndex</param>
        void GetTiltSensorFineIndices(out double lenghtIndex, out double crossIndex);

        /// <summary>
        /// Set the fine indicies for the tilt sensors.
        /// CAUTION! Makes sense for system cal after replacing of the sensors.
        /// </summary>
        /// <param name="lenghtIndex">lenghtIndex</param>
        /// <param name="crossIndex">crossIndex</param>
        void SetTiltSensorFineIndices(double lenghtIndex, double crossIndex);

        /// <summary>
        /// Returns the Synchronisation State of the Sensor.
        /// </summary>
        /// <returns>A true if the sensor is synchronized with PPS UTC</returns>
        bool GetSynchState();

        /// <summary>
        /// Get the synch informations Nmea/Pps of the angle encoder
        /// </summary>
        /// <param name="synchronisationCounter"> synchronization counter of Pps </param>
        /// <param name="lastReceivedNmeaMessage"> last received Nmea message as string</param>
        /// <param name="nmeaChecksumFailureCounter"> Nmea checksum failure conter</param>
        /// <param name="nmeaWithoutPpsCounter"> Nmea message received without Pps</param>
        /// <param name="totalDriftInNs"> total drift of the internal clock</param>
        /// <param name="driftInPpm"> Current offset of the internal clock in ppm</param>
        void GetSynchInfo(out int synchronisationCounter, out string lastReceivedNmeaMessage, out int nmeaChecksumFailureCounter, out int nmeaWithoutPpsCounter, out double totalDriftInNs, out double driftInPpm);

        /// <summary>
        /// Get serial number of the extension camera
        /// </summary>
        /// <returns>serial number of ext camera</returns>
        string GetExtCamSerial();

        /// <summary>
        /// Get name of the extension camera
        /// </summary>
        /// <returns>name of ext camera</returns>
        string GetExtCamName();
    }
}
