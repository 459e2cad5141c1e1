/*
 * Declares the WCF service contract that assembly and production tools use to drive the instrument
 * remotely. A client gets an IAssemblyControl from IAssemblyControlFactory.Open, passing the
 * service address, and then calls its operations. No operation sets IsOneWay, so every call, void
 * ones included, waits for the service's reply, and out parameters such as face, reply,
 * longitudinal and saveAccessOkay come back in that reply message. WCF does not allow two
 * operations with one name in a contract, so the GeocomCommand overload that takes timeoutSec is
 * exposed as GeocomCommandTimeout. Only the GeocomCommand without a timeout declares
 * AssemblyControlFault, so it is the only operation whose errors can reach the client as that
 * typed fault.
 */
namespace Alrinor.Scanning.Control
{
    using System;
    using System.ServiceModel;

    /// <summary>
    /// Defines the interface to the assembly control.
    /// </summary>
    [ServiceContract]
    public interface IAssemblyControl
    {
        /// <summary>
        /// Get the version of this assembly control.
        /// </summary>
        /// <returns>Assembly Version.</returns>
        [OperationContract]
        Version GetAssemblyControlVersion();
 
        #region Instrument control and calibration

        /// <summary>
        /// Reads the kinematic parameters from the instrument.
        /// </summary>
        /// <param name="skipDisplacementVectors">if set to <c>true</c> No displacement vectors will be calculated.</param>
        /// <returns>The instrument's kinematic parameters.</returns>
        [OperationContract]
        KinParams ReadKinParams(bool skipDisplacementVectors);

        /// <summary>
        /// Writes the kinematic parameters to the instrument.
        /// </summary>
        /// <param name="kinParams">The kinematic parameters.</param>
        [OperationContract]
        void WriteKinParams(KinParams kinParams);

        /// <summary>
        /// Commit the persistent data.
        /// </summary>
        [OperationContract]
        void CommitPersistentData();

        /// <summary>
        /// Turns the write filter on (changes will be discarded).
        /// </summary>
        [OperationContract]
        void EnableWriteFilter();

        /// <summary>
        /// Determines whether the write filter is on.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the write filter is on; otherwise, <c>false</c>.
        /// when <c>false</c>: the write filter is off, changes will be persistent (NOT discarded).
        /// </returns>
        [OperationContract]
        bool IsWriteFilterEnabled();

        /// <summary>
        /// Sends a GeoCOM command to the assembly control.
        /// </summary>
        /// <param name="command">The string of the GeoCOM command.</param>
        /// <param name="reply">The reply or an error message if the command failed.</param>
        [OperationContract]
        [FaultContract(typeof(AssemblyControlFault))]
        void GeocomCommand(string command, out string reply);

        /// <summary>
        /// Sends a GeoCOM command to the assembly control with specified timeout.
        /// </summary>
        /// <param name="command">The string of the GeoCOM command.</param>
        /// <param name="reply">The reply or an error message if the command failed.</param>
        /// <param name="timeoutSec">Command timeout in seconds</param>
        [OperationContract(Name = "GeocomCommandTimeout")]
        void GeocomCommand(string command, out string reply, int timeoutSec);

        /// <summary>
        /// Sets the security key (Level 4).
        /// </summary>
        /// <param name="key">The security key.</param>
        [OperationContract]
        void SetSecurityKey(string key);

        /// <summary>
        /// Uploads an object to the instrument.  The data is first taken from
        /// the file at the given path, then copied to flash storage.
        /// Only the LOD type can be uploaded in the actual firmware.
        /// </summary>
        /// <param name="type">Object type.</param>
        /// <param name="path">Path to data.</param>
        [OperationContract]
        void UploadObject(UploadObjectType type, string path);

        #endregion

        #region General Instrument commands

        /// <summary>
        /// Gets the laser direction (left/right).
        /// </summary>
        /// <param name="face">Out parameter providing information about the instrument face.</param>
        [OperationContract]
        SensorDirection GetLaserAngle(out Face face);

        /// <summary>
        /// Gets the camera direction (left/right).
        /// </summary>
        /// <param name="face">Out parameter providing information about the instrument face.</param>
        [OperationContract]
        SensorDirection GetCameraAngle(out Face face);

        /// <summary>
        /// Gets the temperature from selected sensor
        /// </summary>
        /// <param name="temperatureSensorTypes">The sensor to read.</param>
        [OperationContract]
        double GetTemperature(TemperatureSensorTypes temperatureSensorTypes);

        /// <summary>
        /// Start the temperature monitoring thread.
        /// </summary>
        /// <param name="timeInterval">The time interval between probing the temperature sensors in ms.</param>
        [OperationContract]
        void StartTemperatureMonitoring(int timeInterval);

        /// <summary>
        /// Gets whether the difference between recent temperature sensor samples exceeds a given limit over a given interval.
        /// </summary>
        /// <param name="deltaTemperature">The delta temperature.</param>
        /// <param name="time">The time span in mS.</param>
        [OperationContract]
        bool GetTemperatureMonitoring(double deltaTemperature, int time);

        /// <summary>
        /// Stop the temperature monitoring thread.
        /// </summary>
        [OperationContract]
        void StopTemperatureMonitoring();

        /// <summary>
        /// Moves the laser to the given direction (left/right).
        /// </summary>
        /// <param name="direction">New direction of the laser.</param>
        [OperationContract]
        void MoveLaser(SensorDirection direction, Face face);

        /// <summary>
        /// Moves the camera to the given direction (left/right).
        /// </summary>
        /// <param name="direction">New direction of the camera.</param>
        [OperationContract]
        void MoveCamera(SensorDirection direction, Face face);

        /// <summary>
        /// Overrides a parameter.
        /// Has no effect in release builds.
        /// </summary>
        /// <param name="parameter">The parameter to change.</param>
        /// <param name="value">The new value.</param>
        [OperationContract]
        void OverrideParameter(OverrideParams parameter, double value);

        /// <summary>
        /// Moves to an angle for the purpose of taking a trigonometric readout.
        /// </summary>
        /// <param name="az">azimuth</param>
        /// <param name="el">elevation</param>
        [OperationContract]
        void StartLaserTrigAngle(double az, double el);

        /// <summary>
        /// Turns the laser on or off. 
        /// Has no effect in certain other current state (moving laser, taking trigonometric readout etc. ).
        /// </summary>
        /// <param name="on">If true, switch on otherwise switch off.</param>
        [OperationContract]
        void LaserOnOff(bool on);

        /// <summary>
        /// Gets the distance reading from the last trigonometric readout.
        /// </summary>
        [OperationContract]
        double GetDistance();

        /// <summary>
        /// Gets the longitudinal and transversal inclination.
        /// </summary>
        /// <param name="longitudinal">The longitudinal inclination.</param>
        /// <param name="transversal">The transversal inclination.</param>
        [OperationContract]
        void GetIncline(out double longitudinal, out double transversal);

        /// <summary>
        /// Get's the instrument status.
        /// </summary>
        [OperationContract]
        Status GetStatus();

        /// <summary>
        /// Sets the velocity for scanning motions of the azimuth and elevation axes.
        /// </summary>
        /// <param name="azVelocity">Velocity of vertical rotation of the upper instrument part in rad/sec.</param>
        /// <param name="elVelocity">Velocity of horizontal rotation of the laser/camera in rad/sec.</param>
        [OperationContract]
        void SetVelocity(double azVelocity, double elVelocity);

        /// <summary>
        /// Sets the inclination switch to On (TRUE) or Off (FALSE).
        /// </summary>
        /// <param name="on">if set to <c>true</c> then the inclination switch will be set to on. Otherwise the switch will be set to off.</param>
        [OperationContract]
        void SetInclineSwitch(bool on);


        /// <summary>
        /// Initiates instrument's absolute encoder homing sequence.
        /// </summary>
        [OperationContract]
        void DoHoming();

        /// <summary>
        /// Initialize camera.
        /// </summary>
        [OperationContract]
        void InitializeCamera();

        #region Bluetooth commands
        /// <summary>
        /// Creates a loopback circuit in the P20 Laser Camera Unit which passes the Bluetooth
        /// header and packet information from the RS232 port to the radio emitter stage,
        /// bypassing the BT chip.
        /// </summary>
        /// <param name="bEnable">if set to <c>true</c> the loopback is enabled.</param>
        [OperationContract]
        void BluetoothLoopback(bool bEnable);
        /// <summary>
        /// Runs a production test for the built-in P20 Bluetooth chip.
        /// </summary>
        /// <param name="bdAddr">The Bluetooth device address.</param>
        /// <param name="connectionTimeInSec">Connection time for the test.</param>
        /// <returns>Response value of the test.</returns>
        [OperationContract]
        string BluetoothProductionTest(string bdAddr, int connectionTimeInSec);
        /// <summary>
        /// Gets the Bluetooth device address for this instrument.
        /// </summary>
        /// <returns>The 48-bit address in hex: e.g. 001695FF0DA7</returns>
        [OperationContract]
        string GetBluetoothDeviceAddress();
        /// <summary>
        /// Gets the Bluetooth version information from the device.
        /// </summary>
        /// <returns>The version.</returns>
        [OperationContract]
        string GetBluetoothVersionInformation();
        #endregion
        #endregion

        #region Probe Camera
        /// <summary>
        /// Returns whether the camera is enabled and operational.
        /// </summary>
        [OperationContract]
        bool CameraIsInitialized();

        /// <summary>
        /// Acquires an HDR snapshot image.
        /// </summary>
        /// <param name="imageWidth">The image width in pixels.</param>
        /// <param name="integrationTime">The length of exposure in microseconds.</param>
        [OperationContract]
        byte[] GrabUncompressedSnapShotImage(int imageWidth, int integrationTime);
        #endregion
        #region General Instrument Parameters
        /// <summary>
        /// Gets the unique identifier of this instrument.
        /// </summary>
        [OperationContract]
        string GetUniqueId();

        /// <summary>
        /// Getss the current license date for this instrument.
        /// </summary>
        [OperationContract]
        DateTime GetCurrentLicenseDate();

        /// <summary>
        /// Gets the current the production mode flag for this instrument.
        /// </summary>
        [OperationContract]
        bool GetProductionFlag();
        #endregion
        #region License date
        /// <summary>
        /// Sets the license date. If the current date is before the new date, both will be set.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        [OperationContract]
        void SetCurrentLicenseDate(DateTime dateTime);
        #endregion
        #region Software major revision generic implementation
        /// <summary>
        /// Power on or power off a component, application or the whole device.
        /// </summary>
        /// <param name="powerSwitch">Selects the switch.</param>
        /// <param name="setPowerOn">TRUE = power on, FALSE = power off/shut down.</param>
        [OperationContract]
        void SetPowerSwitch(PowerSwitch powerSwitch,
                                    Boolean setPowerOn);

        /// <summary>
        /// Get the power consumption of the whole device in mW.
        /// </summary>
        /// <returns>Power consumption in mW.</returns>
        [OperationContract]
        double GetSystemPower();

        /// <summary>
        /// Gets the current date and time.
        /// </summary>
        [OperationContract]
        DateTime GetCurrentDateTime();

        /// <summary>
        /// Sets the current date and time.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        [OperationContract]
        void SetCurrentDateTime(DateTime dateTime);

        #endregion

        #region Enhanced GeoAssembly Viewer
        /// <summary>
        /// Gets the laser direction (left/right) at a specified distance.
        /// </summary>
        [OperationContract]
        SensorDirection GetLaserAngleAtDist(double distance, out Face face);

        /// <summary>
        /// Gets the camera direction (left/right)  at a specified distance
        /// </summary>
        [OperationContract]
        SensorDirection GetCameraAngleAtDist(double distance, out Face face);

        /// <summary>
        /// Get a specified version information
        /// </summary>
        [OperationContract]
        Version GetVersionInfo(VersionType versionType);

        /// <summary>
        /// Get the instrument type.
        /// </summary>
        [OperationContract]
        string GetInstrumentType();

        /// <summary>
        /// Get the specified counter number
        /// </summary>
        [OperationContract]
        int GetCounter(CounterType counterType, bool bClear);

        /// <summary>
        /// Runs the specified program on the P20
        /// </summary>
        /// <param name="programType">The program to run.</param>
        /// <returns>Return code from the program.</returns>
        [OperationContract]
        int RunExternalProgram(ProgramType programType);
        #endregion
        #region Laser pointer 
        /// <summary>
        /// Switch laser pointer on or off
        /// </summary>
        [OperationContract]
        void SwitchLaserPointer(bool on);
        #endregion
        #region DistLock commands
        /// <summary>
        /// Moves the laser at distance to the given direction (left/right).
        /// </summary>
        /// <param name="direction">New direction of the laser.</param>
        /// <param name="distance">Distance [m].</param>
        /// <param name="face">Face of instrument</param>
        [OperationContract]
        void MoveLaserAtDist(double distance,
                                       SensorDirection direction,
                                       Face face);

        /// <summary>
        /// Moves the camera at distance to the given direction (left/right).
        /// </summary>
        /// <param name="direction">New direction of the camera.</param>
        /// <param name="distance">Distance [m].</param>
        /// <param name="face">Face of instrument</param>
        [OperationContract]
        void MoveCameraAtDist(double distance,
                                        SensorDirection direction,
                                        Face face);
        #endregion
        /// <summary>
        /// The name is sent as one string in the request message, and the call returns only once
        /// the service has replied. Like every operation here except the GeocomCommand without a
        /// timeout, it declares no fault contract, so a failure on the service side cannot arrive
        /// as a typed AssemblyControlFault.
        /// </summary>
        [OperationContract]
        void SetComputerName(string computerName);
        /// <summary>
        /// Read lcd Vcom.
        /// </summary>
        [OperationContract]
        int ReadLcdVcom();
        /// <summary>
        /// Write lcd Vcom.
        /// </summary>
        [OperationContract]
        void WriteLcdVcom(int aVcomValue, bool withSave, out bool saveAccessOkay);
        /// <summary>
        /// Its OperationContract sets no Name, so the operation name on the wire is the method name
        /// SetEquipmentNo. Renaming the method therefore changes the contract, and clients built
        /// against the old name stop working.
        /// </summary>
        [OperationContract]
        void SetEquipmentNo(string equipmentNo);
        /// <summary>
        /// Set color gain
        /// </summary>
        [OperationContract]
        void SetColorGain(float totalredgain,
                                    float totalgreengain,
                                    float totalbluegain);
        /// <summary>
        /// Both settings are bytes, so the type itself limits each to 0 through 255. A caller
        /// holding a larger int must convert it explicitly, and an unchecked cast wraps: 300
        /// becomes 44.
        /// </summary>
        [OperationContract]
        void ConfigureAutoExposure(byte optimalEV, byte hysteresisEV);
    }
}
