/*
 * Declares every request a client can send to a scanner: state, feature and system queries, Get
 * and Set pairs for its settings, head and camera motion, starting and controlling activity
 * groups, firmware, license and log transfer, camera pictures and resection. None of the
 * operations sets IsOneWay, so each one is request-reply. Even void commands such as Cancel or
 * MoveLaser block the caller until the service answers, and a failure on the service side reaches
 * the client as a fault.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.ServiceModel;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Control
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    using Setup = Alrinor.Scanning.Data.Setup;

    /// <summary>
    /// The scan control service of a scanner (014's <c>ScanControlService</c>), served over net.tcp and named pipe by
    /// <c>ScanControlServiceHost</c> and reached through <see cref="ScanControlFactory"/>. Its events are for callers in the
    /// scanner's own process; a remote client receives them through the event service (<see cref="ClientEventManager"/>).
    /// </summary>
    [ServiceContract]
    public interface IScanControl : IScanControlEvents
    {
        /// <summary>
        /// The out timestamp travels in the same reply as the state, so the caller gets both from a
        /// single call.
        /// </summary>
        [OperationContract]
        ScanControlState GetState(out long timeStamp);

        [OperationContract]
        Features GetFeatures();

        [OperationContract]
        KinematicParameters GetKinematicParameters();

        [OperationContract]
        List<CaAKinematicParameter> GetCheckAndAdjustParameters();

        /// <summary>
        /// Get, Check and Set all exchange the same List of CaAKinematicParameter. A list read from
        /// the scanner can therefore be passed to CheckCheckAndAdjustParameters before it is
        /// written back here.
        /// </summary>
        [OperationContract]
        void SetCheckAndAdjustParameters(List<CaAKinematicParameter> parameters);

        [OperationContract]
        bool CheckCheckAndAdjustParameters(List<CaAKinematicParameter> parameters);

        [OperationContract]
        void DeleteOptions();

        [OperationContract]
        WifiConfiguration GetWifiConfiguration();

        /// <summary>
        /// Settings are sent as whole objects, and a matching Get returns the same type, so
        /// changing one field takes a read and a write. Bluetooth, wake-up session, power option,
        /// scanner configuration, tilt, out-of-range handling, setup and scan parameters are paired
        /// the same way.
        /// </summary>
        [OperationContract]
        void SetWifiConfiguration(WifiConfiguration wifiConfiguration);

        [OperationContract]
        BluetoothConfiguration GetBluetoothConfiguration();

        /// <summary>
        /// Returns only the state enum, without the switch and name that GetBluetoothConfiguration
        /// also carries.
        /// </summary>
        [OperationContract]
        BluetoothState GetBluetoothState();

        [OperationContract]
        void SetBluetoothConfiguration(BluetoothConfiguration bluetoothConfiguration);

        [OperationContract]
        string GetBluetoothDeviceAddress();

        [OperationContract]
        string GetBluetoothVersionInformation();

        [OperationContract]
        WakeUpInfo GetWakeUpInfo();

        [OperationContract]
        WakeUpSessionConfiguration GetWakeUpSessionConfiguration();

        [OperationContract]
        void SetWakeUpSessionConfiguration(WakeUpSessionConfiguration wakeUpSessionConfiguration);

        [OperationContract]
        ScanControlProgress GetProgress();

        [OperationContract]
        LivePreview GetLivePreview();

        [OperationContract]
        SystemInfo GetSystemInfo();

        [OperationContract]
        void InitProject(string projectName, string creator);

        /// <summary>
        /// Like GetLogStream, GetLookupTableStream and GetCnAReportStream, this returns a Stream
        /// that the caller reads and then disposes.
        /// </summary>
        [OperationContract]
        Stream GetScanProfileSnapshot();

        [OperationContract]
        DetailedFaultedState GetDetailedFaultedState();

        [OperationContract]
        PowerInfo GetPowerInfo();

        [OperationContract]
        PowerOptionConfiguration GetPowerOptionConfiguration();

        [OperationContract]
        void SetPowerOptionConfiguration(PowerOptionConfiguration powerOptionConfiguration);

        [OperationContract]
        ScannerConfiguration GetConfiguration();

        [OperationContract]
        void SetConfiguration(ScannerConfiguration configuration);

        [OperationContract]
        TiltCompensation GetTiltCompensation();

        [OperationContract]
        void SetTiltCompensation(TiltCompensation tiltCompensation);

        [OperationContract]
        OutOfRangeHandling GetTiltOutOfRangeHandling();

        [OperationContract]
        void SetTiltOutOfRangeHandling(OutOfRangeHandling outOfRangeHandling);

        [OperationContract]
        void SetLevelLaserPlummetViewModelActive(bool activate);

        [OperationContract]
        void LaserFiringOff();

        [OperationContract]
        double GetCurrentAz();

        /// <summary>
        /// Returns the direction together with its face in one reply, the same Direction and Face
        /// pair that MoveLaser and MoveCamera take.
        /// </summary>
        [OperationContract]
        Tuple<Direction, Face> GetCurrentLaserDirection();

        [OperationContract]
        Tuple<Direction, Face> GetCurrentCameraDirection();

        [OperationContract]
        Tilt GetTilt();

        /// <summary>
        /// Each pixel conversion receives the image's center direction, face, rotation and zoom as
        /// arguments, so the caller has to keep that image description and pass it with every
        /// pixel.
        /// </summary>
        [OperationContract]
        Direction PixelToLaserDirection(Direction imageCenter, Face imageFace, double imageRotation, double imageZoom, double x, double y);

        /// <summary>
        /// The two pixel coordinates come back as out parameters, which WCF carries in the reply of
        /// this void operation.
        /// </summary>
        [OperationContract]
        void LaserDirectionToPixel(Direction laserDirection, Direction imageCenter, Face imageFace, double imageRotation, double imageZoom, out double x, out double y);

        [OperationContract]
        Direction PixelToCameraDirection(Direction imageCenter, Face imageFace, double imageRotation, double imageZoom, double x, double y);

        [OperationContract]
        Setup GetCurrentSetup();

        [OperationContract]
        void SetCurrentSetup(Setup setup);

        [OperationContract]
        ValidationStatus ValidateScanParameters(Activity activity);

        [OperationContract]
        TimeSpan? GetEstimatedTime(Activity activity);

        /// <summary>
        /// Three ways to start an activity group that differ only in the store argument: a URI
        /// string, a connection object, or a list of destinations. Each returns a Guid to the
        /// caller.
        /// </summary>
        [OperationContract]
        Guid DoActivityGroup(ActivityGroup activityGroup, string scanStoreUri);

        [OperationContract]
        Guid ExecuteActivityGroup(ActivityGroup activityGroup, ScanStoreConnection scanStoreConnection);

        [OperationContract]
        Guid DoActivityGroupBroadcast(ActivityGroup activityGroup, List<ScanStoreDestination> scanStore);

        /// <summary>
        /// Results are keyed by Guid, the same type that the three start operations return.
        /// </summary>
        [OperationContract]
        Dictionary<Guid, Result> GetLastResults();

        [OperationContract]
        ResultInfo GetLastScanResultInfo();

        [OperationContract]
        IEnumerable<Guid> GetLastFinishedActivityGroup();

        /// <summary>
        /// Cancel, Suspend and Resume take no Guid, unlike the results of the start operations.
        /// </summary>
        [OperationContract]
        void Cancel();

        [OperationContract]
        void Suspend();

        [OperationContract]
        void Resume();

        [OperationContract]
        void MoveToHome(bool laserFirinOn);

        [OperationContract]
        void MoveCamera(Direction position, Face face);

        [OperationContract]
        void MoveLaser(Direction position, Face face);

        /// <summary>
        /// WCF needs a distinct operation name for each overload, so this overload, which takes el
        /// and face, is published as MoveCameraElevation while C# callers still call MoveCamera.
        /// </summary>
        [OperationContract(Name = "MoveCameraElevation")]
        void MoveCamera(double el, Face face);

        [OperationContract]
        void Rotate(double azVelocity, double elVelocity);

        [OperationContract]
        void StopRotate();

        [OperationContract]
        LiveImage GetLiveImage(long timeStamp, int exposureTime, int zoom, ImageWhiteBalance whiteBalance);

        [OperationContract]
        TouchPoint[] GetTouchPoints();

        [OperationContract]
        void CalibrateTouch();

        [OperationContract]
        void ConfirmTouchCalibration();

        [OperationContract]
        void ShutDown();

        [OperationContract]
        void Restart();

        [OperationContract]
        void UploadFileFromUSBStick(string filename);

        /// <summary>
        /// UploadFirmwareObject is also the argument of UploadCnAReportFile and
        /// UploadLookupTableFile, so all three uploads share one message type.
        /// </summary>
        [OperationContract]
        void UploadFirmwareFile(UploadFirmwareObject obj);

        [OperationContract]
        bool ValidateLicenseKey(string key);

        [OperationContract]
        bool UpdateScanner(string firmwareFileName);

        [OperationContract]
        Tuple<bool, Version> CheckFirmwarePackage(string firmwareFileName);

        [OperationContract]
        void SetLicenseKey(string key);

        [OperationContract]
        void EnableIPerf();

        [OperationContract]
        void DisableIPerf();

        [OperationContract]
        string ReadSensorBoardLog();

        [OperationContract]
        ReadOnlyCollection<LogFileInfo> GetLogFileInfos();

        [OperationContract]
        ReadOnlyCollection<LookupTableFileInfo> GetLookupTableFileInfos();

        [OperationContract]
        Stream GetLogStream(LogFileInfo loginfo);

        [OperationContract]
        Stream GetLookupTableStream(LookupTableFileInfo lookupTableInfo);

        [OperationContract]
        Stream GetCnAReportStream();

        [OperationContract]
        void UploadCnAReportFile(UploadFirmwareObject uploadFirmwareObject);

        [OperationContract]
        CalcResectionResult CalculateResection(SensorVector[] measuredCoordinates, Coordinate[] backsightCoordinates, bool use6ParameterMethod);

        /// <summary>
        /// Takes the same arguments as CalculateResection plus an upsideDown flag, and returns the
        /// same result type.
        /// </summary>
        [OperationContract]
        CalcResectionResult RunResectionCalculation(SensorVector[] measuredCoordinates, Coordinate[] backsightCoordinates, bool use6ParameterMethod, bool upsideDown);

        [OperationContract]
        bool IsWifiAccessPointAvailable();

        [OperationContract]
        bool GetSynchState();

        [OperationContract]
        SynchInfo GetSynchInfo();

        [OperationContract]
        void SetExternalCameraExposure(TimeSpan newTimeSpan);

        [OperationContract]
        void SetCamExtLiveStream(bool onOff);

        [OperationContract]
        byte[] GetLastExtLiveImage();

        [OperationContract]
        ExtCameraProperties GetConnectedExtCameraParams();

        [OperationContract]
        FisheyeImage TakeCamExtPicture(CameraSetting camSettings);

        [OperationContract]
        PinholeImage TakeCamIntPicture(CameraSetting camSettings, ImageWhiteBalance whiteBalance);

        [OperationContract]
        void AddExtCamCalibrationParameters(string userName, string serialNumber, VCamera vCamParams, bool isCamOriCalib);

        [OperationContract]
        void RemoveCamOriCalibrationParameters();

        [OperationContract]
        void LaserPointer(bool onOff);

        [OperationContract]
        bool IsLaserPointerActive();

        [OperationContract]
        string GetExtCamSerial();

        [OperationContract]
        string GetExtCamName();

        [OperationContract]
        GpsPosition GetLastGpsPosition();

        [OperationContract]
        MemoryHistory GetMemoryHistory(MemoryHistoryRequest request);

        [OperationContract]
        void ResetTimeout();

        [OperationContract]
        bool IsPinLocked();

        [OperationContract]
        void UploadLookupTableFile(UploadFirmwareObject firmwareObject);

        [OperationContract]
        bool ValidateUnlockingKey(string key);

        [OperationContract]
        bool IsUpsideDown();

        [OperationContract]
        bool IsLookupTableAvailable(double resolutionAt10Meters, LookupTableTemperature temperatureRange);

        /// <summary>
        /// ScanParameter resolves through the alias at the top of the namespace to the Measurement
        /// type, and Setup resolves to the Data type, so these signatures cannot bind to another
        /// type of the same name.
        /// </summary>
        [OperationContract]
        ScanParameter GetScanParameters();

        [OperationContract]
        void SetScanParameters(ScanParameter scanParameters);
    }
}
