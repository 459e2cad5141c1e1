/*
 * Serves the assembly control commands over WCF, mostly by passing each call to one of five
 * injected objects: instrument-level calls go to AssemblyControl and sensor-level calls to
 * IAssemblySensorControl. Laser and camera directions are computed here rather than passed on. The
 * current orientation angles are read from ISensor in radians and run through the kinematic
 * module's forward transform. A move runs the backward transform and sends the resulting angles to
 * ISensor. The service behavior has a single instance handle every call, one call at a time, so
 * the fields below never see concurrent use.
 */
using System;
using System.ServiceModel;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.AssemblyControl
{
    /// <summary>
    /// The assembly control WCF service: instrument-level commands go to <see cref="AssemblyControl"/>,
    /// sensor-level ones to the assembly sensor control; the current laser and camera directions, moves,
    /// distance, incline, velocities and status come from the sensor board, the kinematic module and
    /// the tilt sensor. Laser switching, trigger angles, the incline switch and homing are commands of
    /// the scanner's sensor board firmware and fail here with a message.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, IncludeExceptionDetailInFaults = false)]
    public class AssemblyControlService : IAssemblyControl
    {
        /// <summary>
        /// Receives the instrument-level calls (camera, Bluetooth, licence date, clock, security
        /// key, uploads) and is held as the concrete class rather than an interface.
        /// </summary>
        private readonly AssemblyControl _assemblyControl;
        private readonly IAssemblySensorControl _sensorControl;
        /// <summary>
        /// Supplies the current orientation angles in radians and carries out orientation moves,
        /// distance reads and velocity settings.
        /// </summary>
        private readonly ISensor _sensor;
        /// <summary>
        /// Converts between instrument orientation and laser or camera directions: the forward
        /// calls take an OriDirection, and the backward calls take a direction plus a face.
        /// </summary>
        private readonly IPointKinModule _kinModule;
        private readonly ITiltSensor _tiltSensor;

        public AssemblyControlService(AssemblyControl assemblyControl, IAssemblySensorControl sensorControl, ISensor sensor, IPointKinModule kinModule, ITiltSensor tiltSensor)
        {
            _assemblyControl = assemblyControl;
            _sensorControl = sensorControl;
            _sensor = sensor;
            _kinModule = kinModule;
            _tiltSensor = tiltSensor;
        }

        /// <summary>
        /// Reads the version from the static factory, so the result does not depend on any injected
        /// object.
        /// </summary>
        public Version GetAssemblyControlVersion() { return AssemblyControlFactory.GetAssemblyControlVersion(); }

        /// <summary>
        /// With skipDisplacementVectors set, the parameters read from the sensor control are
        /// returned with ImageDisplacementVectors set to null; the object is changed in place
        /// before it is returned.
        /// </summary>
        public KinParams ReadKinParams(bool skipDisplacementVectors)
        {
            KinParams kinParams = _sensorControl.ReadKinParams();
            if (skipDisplacementVectors)
            {
                kinParams.ImageDisplacementVectors = null;
            }
            return kinParams;
        }

        public void WriteKinParams(KinParams kinParams) { _sensorControl.WriteKinParams(kinParams); }
        public void CommitPersistentData() { _sensorControl.CommitPersistentData(); }
        public void EnableWriteFilter() { _sensorControl.EnableWriteFilter(); }
        public bool IsWriteFilterEnabled() { return _sensorControl.IsWriteFilterEnabled(); }

        /// <summary>
        /// This is the only method that turns failures into
        /// FaultException&lt;AssemblyControlFault&gt;, carrying the original message and stack
        /// trace as typed fault detail. The timeout overload below lets exceptions pass as thrown.
        /// </summary>
        public void GeocomCommand(string command, out string reply)
        {
            try
            {
                _sensorControl.GeocomCommand(command, out reply);
            }
            catch (Exception e)
            {
                throw new FaultException<AssemblyControlFault>(new AssemblyControlFault(e.Message, e.StackTrace), e.Message);
            }
        }

        public void GeocomCommand(string command, out string reply, int timeoutSec) { _sensorControl.GeocomCommand(command, out reply, timeoutSec); }
        public void SetSecurityKey(string key) { _assemblyControl.SetSecurityKey(key); }
        public void UploadObject(UploadObjectType type, string path) { _assemblyControl.UploadObject(type, path); }

        /// <summary>
        /// Reads the current orientation and runs the laser forward transform. The returned pair is
        /// split into the direction, which is returned, and the instrument face, which goes to the
        /// out parameter.
        /// </summary>
        public SensorDirection GetLaserAngle(out Face face)
        {
            var result = _kinModule.LaserAndTiltForward(CurrentOriDirection());
            face = result.Item2;
            return result.Item1;
        }

        public SensorDirection GetCameraAngle(out Face face)
        {
            var result = _kinModule.CameraAndTiltForward(CurrentOriDirection());
            face = result.Item2;
            return result.Item1;
        }

        public double GetTemperature(TemperatureSensorTypes temperatureSensorTypes) { return _sensorControl.GetTemperature(temperatureSensorTypes); }
        public void StartTemperatureMonitoring(int timeInterval) { _sensorControl.StartTemperatureMonitoring(timeInterval); }
        public bool GetTemperatureMonitoring(double deltaTemperature, int time) { return _sensorControl.GetTemperatureMonitoring(deltaTemperature, time); }
        public void StopTemperatureMonitoring() { _sensorControl.StopTemperatureMonitoring(); }

        /// <summary>
        /// This is the inverse of GetLaserAngle: the backward transform turns a direction on the
        /// given face into an orientation, and MoveTo sends that orientation to the sensor.
        /// MoveCamera does the same with the camera transform.
        /// </summary>
        public void MoveLaser(SensorDirection direction, Face face) { MoveTo(_kinModule.LaserAndTiltBackward(direction, face)); }
        public void MoveCamera(SensorDirection direction, Face face) { MoveTo(_kinModule.CameraAndTiltBackward(direction, face)); }

        public void OverrideParameter(OverrideParams parameter, double value) { _sensorControl.OverrideParameter(parameter, value); }
        /// <summary>
        /// StartLaserTrigAngle, LaserOnOff, SetInclineSwitch and DoHoming reach no device: each
        /// throws the NotSupportedException that FirmwareOnly builds.
        /// </summary>
        public void StartLaserTrigAngle(double az, double el) { throw FirmwareOnly("Laser trigger angles"); }
        public void LaserOnOff(bool on) { throw FirmwareOnly("Switching the laser"); }
        public double GetDistance() { return _sensor.GetDistance(); }

        /// <summary>
        /// Copies the Length and Cross components of the tilt sensor's raw reading into the
        /// longitudinal and transversal outputs, without converting units.
        /// </summary>
        public void GetIncline(out double longitudinal, out double transversal)
        {
            Tilt tilt = _tiltSensor.RawTilt.Value;
            longitudinal = tilt.Length;
            transversal = tilt.Cross;
        }

        public Status GetStatus() { return Status.statTODO; }
        public void SetVelocity(double azVelocity, double elVelocity) { _sensor.SetVelocity(azVelocity, elVelocity); }
        public void SetInclineSwitch(bool on) { throw FirmwareOnly("The incline switch"); }
        public void DoHoming() { throw FirmwareOnly("Homing"); }
        public void InitializeCamera() { _assemblyControl.InitializeCamera(); }
        public void BluetoothLoopback(bool bEnable) { _assemblyControl.BluetoothLoopback(bEnable); }
        public string BluetoothProductionTest(string bdAddr, int connectionTimeInSec) { return _assemblyControl.BluetoothProductionTest(bdAddr, connectionTimeInSec); }
        public string GetBluetoothDeviceAddress() { return _assemblyControl.GetBluetoothDeviceAddress(); }
        public string GetBluetoothVersionInformation() { return _assemblyControl.GetBluetoothVersionInformation(); }
        public bool CameraIsInitialized() { return _assemblyControl.CameraIsInitialized(); }
        public byte[] GrabUncompressedSnapShotImage(int imageWidth, int integrationTime) { return _assemblyControl.GrabUncompressedSnapShotImage(imageWidth, integrationTime); }
        public string GetUniqueId() { return _assemblyControl.GetUniqueId(); }
        public DateTime GetCurrentLicenseDate() { return _assemblyControl.GetCurrentLicenseDate(); }
        public bool GetProductionFlag() { return _assemblyControl.GetProductionFlag(); }
        public void SetCurrentLicenseDate(DateTime dateTime) { _assemblyControl.SetCurrentLicenseDate(dateTime); }
        public void SetPowerSwitch(PowerSwitch powerSwitch, bool setPowerOn) { _sensorControl.SetPowerSwitch(powerSwitch, setPowerOn); }
        public double GetSystemPower() { return _sensorControl.GetSystemPower(); }
        public DateTime GetCurrentDateTime() { return _assemblyControl.GetCurrentDateTime(); }
        public void SetCurrentDateTime(DateTime dateTime) { _assemblyControl.SetCurrentDateTime(dateTime); }
        public SensorDirection GetLaserAngleAtDist(double distance, out Face face) { return _sensorControl.GetLaserAngleAtDist(distance, out face); }
        public SensorDirection GetCameraAngleAtDist(double distance, out Face face) { return _sensorControl.GetCameraAngleAtDist(distance, out face); }
        public Version GetVersionInfo(VersionType versionType) { return _sensorControl.GetVersionInfo(versionType); }
        public string GetInstrumentType() { return _assemblyControl.GetInstrumentType(); }
        public int GetCounter(CounterType counterType, bool bClear) { return _sensorControl.GetCounter(counterType, bClear); }
        public int RunExternalProgram(ProgramType programType) { return _sensorControl.RunExternalProgram(programType); }
        public void SwitchLaserPointer(bool on) { _sensorControl.SwitchLaserPointer(on); }
        /// <summary>
        /// The laser variant wraps the distance in a Distance read as metres; the camera variant
        /// below passes the raw double.
        /// </summary>
        public void MoveLaserAtDist(double distance, SensorDirection direction, Face face) { _sensorControl.MoveLaserAtDist(Distance.FromMeters(distance), direction, face); }
        public void MoveCameraAtDist(double distance, SensorDirection direction, Face face) { _sensorControl.MoveCameraAtDist(distance, direction, face); }
        public void SetComputerName(string computerName) { _assemblyControl.SetComputerName(computerName); }
        public int ReadLcdVcom() { return _sensorControl.ReadLcdVcom(); }

        /// <summary>
        /// saveAccessOkay is set to true once the write returns, whether or not withSave was set.
        /// If the write throws, the out value never reaches the caller.
        /// </summary>
        public void WriteLcdVcom(int aVcomValue, bool withSave, out bool saveAccessOkay)
        {
            _sensorControl.WriteLcdVcom(aVcomValue, withSave);
            saveAccessOkay = true;
        }

        public void SetEquipmentNo(string equipmentNo) { _assemblyControl.SetEquipmentNo(equipmentNo); }
        public void SetColorGain(float totalredgain, float totalgreengain, float totalbluegain) { _assemblyControl.SetColorGain(totalredgain, totalgreengain, totalbluegain); }
        public void ConfigureAutoExposure(byte optimalEV, byte hysteresisEV) { _assemblyControl.ConfigureAutoExposure(optimalEV, hysteresisEV); }

        /// <summary>
        /// Reads azimuth and elevation from the sensor as radians and wraps them in Angle values,
        /// which is the form the forward transforms take.
        /// </summary>
        private OriDirection CurrentOriDirection()
        {
            double az, el;
            _sensor.GetOriAngle(out az, out el);
            return new OriDirection(Angle.FromRadian(az), Angle.FromRadian(el));
        }

        /// <summary>
        /// Converts the orientation back to radians for the sensor, the same unit
        /// CurrentOriDirection reads in, so a read followed by a move keeps one unit throughout.
        /// </summary>
        private void MoveTo(OriDirection ori)
        {
            _sensor.MoveToOri(ori.Az.Radian, ori.El.Radian);
        }

        /// <summary>
        /// Returns the exception instead of throwing it, so callers write throw FirmwareOnly(...).
        /// For example, "Homing" gives "Homing is a command of the scanner's sensor board
        /// firmware."
        /// </summary>
        private static Exception FirmwareOnly(string what)
        {
            return new NotSupportedException(what + " is a command of the scanner's sensor board firmware.");
        }
    }
}
