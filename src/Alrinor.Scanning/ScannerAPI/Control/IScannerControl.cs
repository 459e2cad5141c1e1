using Alrinor.Scanning.ScannerAPI.Data;

namespace Alrinor.Scanning.ScannerAPI.Control
{
    public enum TiltCompensation
    {
        On,
        Off,
        AlwaysOff
    }

    public enum ScannerState
    {
        Failure,
        Calculating,
        Imaging,
        Paused,
        CalibratingTiltSensor,
        PreparingScan,
        Scanning,
        Ready = 8,
        Initializing,
        Running
    };

    public interface IScannerControl
    {
        /// <summary>
        /// Creates a connection to the scanner
        /// </summary>
        /// <param name="serialNumber">The serial number of the scanner instrument</param>
        /// <returns>True if the connection was succeeded, otherwise false</returns>
        bool Connect(string serialNumber);

        /// <summary>
        /// Closes the connection to the scanner
        /// </summary>
        void ShutDown();

        /// <summary>
        /// Returns the interface for retrieving the scanner data
        /// </summary>
        IScannerData ScannerData { get; }

        /// <summary>
        /// Returns the project size
        /// </summary>
        /// <param name="projectName">Name of the project</param>
        long GetProjectSize(string projectName);

        /// <summary>
        /// Returns the amount of free disk size
        /// </summary>
        long GetDiskSizeFree();

        /// <summary>
        /// Initializes a project to which the scannings should be stored
        /// </summary>
        /// <param name="projectName">Name of the project</param>
        void InitProject(string projectName);

        /// <summary>
        /// Initializes a project to which the scannings should be stored
        /// </summary>
        /// <param name="projectName">Name of the project</param>
        /// <param name="scannerData">Scanner data</param>
        void InitProject(string projectName, IScannerData scannerData);

        /// <summary>
        /// Returns a valid quality setting based on the given requested quality and resolution setting
        /// </summary>
        /// <param name="scanResolution">ScanResolution</param>
        /// <param name="scanQuality">ScanQuality</param>
        /// <returns>ScanQuality</returns>
        ScanQuality CheckQualitySetting(ScanResolution scanResolution, ScanQuality scanQuality);

        /// <summary>
        /// Returns the appropriate resolution setting for the given scan mode, which might be not available or not set
        /// </summary>
        /// <param name="scanMode">ScanMode</param>
        /// <param name="scanResolution">ScanResolution</param>
        /// <returns>ScanResolution</returns>
        ScanResolution CheckResolutionSetting(ScanMode scanMode, ScanResolution scanResolution);

        /// <summary>
        /// Returns the appropriate sensitivity setting for the given scan mode / scan resolution, which might be not available or not set
        /// </summary>
        /// <param name="scanMode">ScanMode</param>
        /// <param name="scanResolution">ScanResolution</param>
        /// <param name="scanSensitivity">ScanSensitivity</param>
        /// <returns>ScanSensitivity</returns>
        ScanSensitivity CheckSensitivitySetting(ScanMode scanMode, ScanResolution scanResolution, ScanSensitivity scanSensitivity);

        /// <summary>
        /// Starts a scan with the given parameter
        /// </summary>
        /// <param name="centerAz">Azimuth-Angle of the center point in radian, range [-Pi, Pi]</param>
        /// <param name="centerEl">Elevation-Angle of the center point in radian, range [p/2, p/2]</param>
        /// <param name="deltaAz">Azimuth-delta in radian</param>
        /// <param name="deltaEl">Elevation-delta in radian</param>
        /// <param name="scanResolution">Resolution</param>
        /// <param name="scanQuality">Quality</param>
        void StartScan(
            double centerAz,
            double centerEl,
            double deltaAz,
            double deltaEl,
            ScanResolution scanResolution,
            ScanQuality scanQuality);

        /// <summary>
        /// Starts a scan with the given parameter
        /// </summary>
        /// <param name="centerAz">Azimuth-Angle of the center point in radian, range [-Pi, Pi]</param>
        /// <param name="centerEl">Elevation-Angle of the center point in radian, range [p/2, p/2]</param>
        /// <param name="deltaAz">Azimuth-delta in radian</param>
        /// <param name="deltaEl">Elevation-delta in radian</param>
        /// <param name="scanMode">ScanMode</param>
        /// <param name="scanResolution">Resolution</param>
        /// <param name="scanSensitivity">ScanSensitivity</param>
        /// <param name="scanDataDestination">Destination of the scan result</param>
        void StartScan(
            double centerAz,
            double centerEl,
            double deltaAz,
            double deltaEl,
            ScanMode scanMode,
            ScanResolution scanResolution,
            ScanSensitivity scanSensitivity,
            string scanDataDestination);
        #region Deprecated

        /// <summary>
        /// Starts a scan with the given parameter
        /// </summary>
        /// <param name="centerAz">Azimuth-Angle of the center point in radian, range [-Pi, Pi]</param>
        /// <param name="centerEl">Elevation-Angle of the center point in radian, range [p/2, p/2]</param>
        /// <param name="deltaAz">Azimuth-delta in radian</param>
        /// <param name="deltaEl">Elevation-delta in radian</param>
        /// <param name="scanResolution">Resolution</param>
        /// <param name="scanQuality">Quality</param>
        /// <param name="scanDataDestination">Destination of the scan result</param>
        void StartScan(
            double centerAz,
            double centerEl,
            double deltaAz,
            double deltaEl,
            ScanResolution scanResolution,
            ScanQuality scanQuality,
            string scanDataDestination);

        /// <summary>
        /// Starts a scan with the given parameter
        /// </summary>
        /// <param name="centerAz">Azimuth-Angle of the center point in radian, range [-Pi, Pi]</param>
        /// <param name="centerEl">Elevation-Angle of the center point in radian, range [p/2, p/2]</param>
        /// <param name="deltaAz">Azimuth-delta in radian</param>
        /// <param name="deltaEl">Elevation-delta in radian</param>
        /// <param name="scanMode">ScanMode</param>
        /// <param name="scanResolution">Resolution</param>
        /// <param name="scanSensitivity">ScanSensitivity</param>
        /// <param name="scanDataDestination">Destination of the scan result</param>
        /// <param name="doubleScan">True if the scan should be done twice</param>
        void StartScan(
            double centerAz,
            double centerEl,
            double deltaAz,
            double deltaEl,
            ScanMode scanMode,
            ScanResolution scanResolution,
            ScanSensitivity scanSensitivity,
            string scanDataDestination,
            bool doubleScan);
        void StartScan(
            double centerAz,
            double centerEl,
            double deltaAz,
            double deltaEl,
            ScanResolution scanResolution,
            ScanQuality scanQuality,
            string scanDataDestination,
            bool doubleScan);
        void StartScan(
            double centerAz,
            double centerEl,
            double deltaAz,
            double deltaEl,
            ScanMode scanMode,
            ScanResolution scanResolution,
            ScanSensitivity scanSensitivity);
        #endregion

        /// <summary>
        /// Starts a scan with the given parameter
        /// </summary>
        /// <param name="centerAz">Azimuth-Angle of the center point in radian, range [-Pi, Pi]</param>
        /// <param name="centerEl">Elevation-Angle of the center point in radian, range [p/2, p/2]</param>
        /// <param name="deltaAz">Azimuth-delta in radian</param>
        /// <param name="deltaEl">Elevation-delta in radian</param>
        /// <param name="applyRangeFilter">Range filter that should be applied or not</param>
        /// <param name="minRange">Lower bound for range filter</param>
        /// <param name="maxRange">Upper bound for range filter</param>
        /// <param name="scanResolution">Resolution</param>
        /// <param name="scanQuality">Quality</param>
        void StartScan(
            double centerAz,
            double centerEl,
            double deltaAz,
            double deltaEl,
            bool applyRangeFilter,
            double minRange,
            double maxRange,
            ScanResolution scanResolution,
            ScanQuality scanQuality);

        /// <summary>
        /// Starts a scan with the given parameter
        /// </summary>
        /// <param name="centerAz">Azimuth-Angle of the center point in radian, range [-Pi, Pi]</param>
        /// <param name="centerEl">Elevation-Angle of the center point in radian, range [p/2, p/2]</param>
        /// <param name="deltaAz">Azimuth-delta in radian</param>
        /// <param name="deltaEl">Elevation-delta in radian</param>
        /// <param name="applyRangeFilter">Range filter that should be applied or not</param>
        /// <param name="minRange">Lower bound for range filter</param>
        /// <param name="maxRange">Upper bound for range filter</param>
        /// <param name="scanMode">ScanMode</param>
        /// <param name="scanResolution">Resolution</param>
        /// <param name="scanSensitivity">ScanSensitivity</param>
        /// <param name="scanDataDestination">Destination of the scan result</param>
        void StartScan(
            double centerAz,
            double centerEl,
            double deltaAz,
            double deltaEl,
            bool applyRangeFilter,
            double minRange,
            double maxRange,
            ScanMode scanMode,
            ScanResolution scanResolution,
            ScanSensitivity scanSensitivity,
            string scanDataDestination);
        #region Deprecated

        /// <summary>
        /// Starts a scan with the given parameter
        /// </summary>
        /// <param name="centerAz">Azimuth-Angle of the center point in radian, range [-Pi, Pi]</param>
        /// <param name="centerEl">Elevation-Angle of the center point in radian, range [p/2, p/2]</param>
        /// <param name="deltaAz">Azimuth-delta in radian</param>
        /// <param name="deltaEl">Elevation-delta in radian</param>
        /// <param name="applyRangeFilter">Range filter that should be applied or not</param>
        /// <param name="minRange">Lower bound for range filter</param>
        /// <param name="maxRange">Upper bound for range filter</param>
        /// <param name="scanResolution">Resolution</param>
        /// <param name="scanQuality">Quality</param>
        /// <param name="scanDataDestination">Destination of the scan result</param>
        void StartScan(
            double centerAz,
            double centerEl,
            double deltaAz,
            double deltaEl,
            bool applyRangeFilter,
            double minRange,
            double maxRange,
            ScanResolution scanResolution,
            ScanQuality scanQuality,
            string scanDataDestination);

        /// <summary>
        /// Starts a scan with the given parameter
        /// </summary>
        /// <param name="centerAz">Azimuth-Angle of the center point in radian, range [-Pi, Pi]</param>
        /// <param name="centerEl">Elevation-Angle of the center point in radian, range [p/2, p/2]</param>
        /// <param name="deltaAz">Azimuth-delta in radian</param>
        /// <param name="deltaEl">Elevation-delta in radian</param>
        /// <param name="applyRangeFilter">Range filter that should be applied or not</param>
        /// <param name="minRange">Lower bound for range filter</param>
        /// <param name="maxRange">Upper bound for range filter</param>
        /// <param name="scanMode">ScanMode</param>
        /// <param name="scanResolution">Resolution</param>
        /// <param name="scanSensitivity">ScanSensitivity</param>
        /// <param name="scanDataDestination">Destination of the scan result</param>
        /// <param name="doubleScan">True if the scan should be done twice</param>
        void StartScan(
            double centerAz,
            double centerEl,
            double deltaAz,
            double deltaEl,
            bool applyRangeFilter,
            double minRange,
            double maxRange,
            ScanMode scanMode,
            ScanResolution scanResolution,
            ScanSensitivity scanSensitivity,
            string scanDataDestination,
            bool doubleScan);
        void StartScan(
            double centerAz,
            double centerEl,
            double deltaAz,
            double deltaEl,
            bool applyRangeFilter,
            double minRange,
            double maxRange,
            ScanResolution scanResolution,
            ScanQuality scanQuality,
            string scanDataDestination,
            bool doubleScan);
        void StartScan(
            double centerAz,
            double centerEl,
            double deltaAz,
            double deltaEl,
            bool applyRangeFilter,
            double minRange,
            double maxRange,
            ScanMode scanMode,
            ScanResolution scanResolution,
            ScanSensitivity scanSensitivity);

        #endregion
        
        /// <summary>
        /// Starts a scan with the given parameter
        /// </summary>
        /// <param name="scanResolutionInMm">Resolution in mm, @10m (0 ... ScannerMaximalResolutionInMm)</param>
        /// <param name="centerAz">Azimuth-Angle of the center point in radian, range [-Pi, Pi]</param>
        /// <param name="centerEl">Elevation-Angle of the center point in radian, range [p/2, p/2]</param>
        /// <param name="deltaAz">Azimuth-delta in radian</param>
        /// <param name="deltaEl">Elevation-delta in radian</param>
        /// <param name="applyRangeFilter">Range filter that should be applied or not</param>
        /// <param name="minRange">Lower bound for range filter</param>
        /// <param name="maxRange">Upper bound for range filter</param>
        /// <param name="scanQuality">Quality</param>
        /// <param name="scanDataDestination">Destination of the scan result</param>
        /// <param name="doubleScan">True if the scan should be done twice</param>
        void StartScan(
            double centerAz,
            double centerEl,
            double deltaAz,
            double deltaEl,
            bool applyRangeFilter,
            double minRange,
            double maxRange,
            double scanResolutionInMm,
            ScanQuality scanQuality,
            string scanDataDestination,
            bool doubleScan);

        /// <summary>
        /// Starts a scan with the given parameter
        /// </summary>
        /// <param name="scanResolutionInMm">Resolution in mm, @10m (0 ... ScannerMaximalResolutionInMm)</param>
        /// <param name="centerAz">Azimuth-Angle of the center point in radian, range [-Pi, Pi]</param>
        /// <param name="centerEl">Elevation-Angle of the center point in radian, range [p/2, p/2]</param>
        /// <param name="deltaAz">Azimuth-delta in radian</param>
        /// <param name="deltaEl">Elevation-delta in radian</param>
        /// <param name="applyRangeFilter">Range filter that should be applied or not</param>
        /// <param name="minRange">Lower bound for range filter</param>
        /// <param name="maxRange">Upper bound for range filter</param>
        /// <param name="scanMode">ScanMode</param>
        /// <param name="scanSensitivity">ScanSensitivity</param>
        /// <param name="scanDataDestination">Destination of the scan result</param>
        /// <param name="doubleScan">True if the scan should be done twice</param>
        void StartScan(
            double centerAz,
            double centerEl,
            double deltaAz,
            double deltaEl,
            bool applyRangeFilter,
            double minRange,
            double maxRange,
            ScanMode scanMode,
            double scanResolutionInMm,
            ScanSensitivity scanSensitivity,
            string scanDataDestination,
            bool doubleScan);

        /// <summary>
        /// Stops a running scan operation
        /// </summary>
        void Stop();

        /// <summary>
        /// Pauses a running scan operation
        /// </summary>
        void Pause();

        /// <summary>
        /// Resumes a paused scan operation
        /// </summary>
        void Resume();

        /// <summary>
        /// Returns the current state of the scanner
        /// </summary>
        /// <returns>ScannerState</returns>
        ScannerState GetScannerState();

        /// <summary>
        /// Returns the IScanResult information data of the last successful scan
        /// If the last operation was not successful your application should not call this method!
        /// </summary>
        /// <returns>IScanResult</returns>
        IScanResult GetLastScanResult();

        /// <summary>
        /// Returns information about the device e.g Serial and Firmware Number
        /// </summary>
        IScannerInfo GetScannerInfo();

        /// <summary>
        /// Returns the scanning progress in percentage
        /// </summary>
        int GetProgress();

        /// <summary>
        /// Starts a target scan with the given parameter
        /// </summary>
        /// <param name="targetName">Name of the target</param>
        /// <param name="targetTypeName">Name of the target type, that was used to scan the target</param>
        /// <param name="fitType">FitType</param>
        /// <param name="targetDiameter">Diameter of the target</param>
        /// <param name="face">Face</param>
        /// <param name="centerAz">Azimuth-Angle of the target center point in radian, range [-Pi, Pi]</param>
        /// <param name="centerEl">Elevation-Angle of the target center point in radian, range [p/2, p/2]</param>
        /// <param name="guessDistance">Guess distance to target in meter, 0 ... integer max</param>
        void StartTargetScan(string targetName, string targetTypeName, FitType fitType, double targetDiameter, Data.Face face, double centerAz, double centerEl, double guessDistance);

        /// <summary>
        /// Returns the ITargetResult information data of the last successful scan
        /// If the last operation was not successful your application should not call this method!
        /// </summary>
        /// <returns>ITargetResult</returns>
        ITargetResult GetLastTargetResult();

        /// <summary>
        /// Starts a panoramic image capturing.
        /// </summary>
        /// <param name="centerAz">Azimuth-Angle of the center point in radian, range [-Pi, Pi]</param>
        /// <param name="centerEl">Elevation-Angle of the center point in radian, range [p/2, p/2]</param>
        /// <param name="deltaAz">Azimuth-delta in radian</param>
        /// <param name="deltaEl">Elevation-delta in radian</param>
        /// <param name="resolution">PictureResolution</param>
        /// <param name="autoExposure">Enable Photo Auto Exposure</param>
        /// <param name="integrationTime">Integration time (= Shutter speed)</param>
        /// <param name="whiteBalance">White balance mode</param>
        /// <param name="useHdr">Determinates if HDR Imaging is used or not</param>
        void StartImaging(double centerAz,
                          double centerEl,
                          double deltaAz,
                          double deltaEl,
                          PictureResolution resolution,
                          bool autoExposure,
                          System.TimeSpan integrationTime,
                          WhiteBalance whiteBalance,
                          bool useHdr
                          );

        /// <summary>
        /// Gets the imaging result
        /// If the last operation was not successful your application should not call this method!
        /// </summary>
        IImageResult GetLastImageResult();

        /// <summary>
        /// Returns the actual scanner azimuth angle.
        /// </summary>
        /// <returns>Azimuth angle (range: [-Pi, Pi]</returns>
        double GetCurrentAzimuthAngle();

        /// <summary>
        /// Moves the scanner head to the specified azimuth angle.
        /// Only the azimuth is possible to set, because the elevation (tilt compensator)
        /// could not be reset to 0. But the elevation will remain in its current value.
        /// A scan start command will also reset it.
        /// </summary>
        /// <param name="azimuthAngle">Azimuth angle in rad (range: [-Pi, Pi])</param>
        void MoveToAzimuthPosition(double azimuthAngle);

        /// <summary>
        /// Returns the actual power informations.
        /// </summary>
        /// <returns>IPowerInfo</returns>
        IPowerInfo GetPowerInfo();

        /// <summary>
        /// Gets the tilt compensation settings.
        /// Default is "On".
        /// </summary>
        /// <returns>The current tilt compensation setting.</returns>
        TiltCompensation GetTiltCompensation();

        /// <summary>
        /// Sets the tilt compensation. 
        /// </summary>
        /// <remarks>
        /// The scanner will activate the tilt compensation automatically as soon as
        /// the setup method is set!
        /// 
        /// Command is not available with standard firmware release!
        /// 
        /// Hint: In case of very unstable environmental conditions because of external vibrations disabling
        /// the tilt compensation can increase measurement accuracy.
        /// </remarks>
        void SetTiltCompensation(TiltCompensation tiltCompensation);

        /// <summary>
        /// Gets a value indicating whether to cancel a scan when tilt is out of range.
        /// </summary>
        /// 
        /// Command is not available with standard firmware release!
        /// "GetCancelScanWhenTiltOutOfRange();" will always return "True". 
        bool GetCancelScanWhenTiltOutOfRange();

        /// <summary>
        /// Sets a value indicating whether to cancel a scan when tilt is out of range.
        /// If set to false the scan is continued with the invalid data colored orange.
        /// </summary>
        /// <remarks>
        /// Command is not available with standard firmware release!
        /// </remarks>
        void SetCancelScanWhenTiltOutOfRange(bool value);
    }
}
