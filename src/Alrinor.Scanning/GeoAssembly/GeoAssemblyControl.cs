/*
 * Holds one inner IAssemblyControl, set once in the constructor and never replaced, and forwards
 * nearly every member to it unchanged. Arguments, out parameters, return values and exceptions
 * pass straight through. UploadObject and GetStatus are the exceptions: they throw
 * NotSupportedException without touching the inner object. WriteKinParams with the skip flag set
 * is the one place that changes data, clearing displacement vectors on the caller's object before
 * forwarding. The inner reference is the only state, so thread safety and connection lifetime rest
 * entirely on the wrapped object.
 */
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Measurement;
using System;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.GeoAssembly
{
    /// <summary>
    /// Implements IAssemblyControl by relaying calls to another IAssemblyControl.
    /// </summary>
    public class GeoAssemblyControl : IAssemblyControl
    {
        /// <summary>
        /// BSS assembly where the calls are relayed to.
        /// </summary>
        private IAssemblyControl assemblyControl;

        /// <summary>
        /// Initializes a new instance of the <see cref="GeoAssemblyControl"/> class.
        /// </summary>
        /// <param name="assemblyControl">
        /// BSS assembly where the calls are relayed to.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GeoAssemblyControl(IAssemblyControl assemblyControl)
        {
            // No null check is done here, so a null argument only fails with
            // NullReferenceException when the first forwarded member is called.
            this.assemblyControl = assemblyControl;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Version GetAssemblyControlVersion()
        {
            return assemblyControl.GetAssemblyControlVersion();
        }

        /// <summary>
        /// The default of false applies only when this class type is used directly. A call through
        /// the IAssemblyControl interface uses the interface's declared default instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KinParams ReadKinParams(bool skipDisplacementVectors = false)
        {
            return assemblyControl.ReadKinParams(skipDisplacementVectors);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteKinParams(KinParams kinParams, bool skipDisplacementVectors)
        {
            // The caller's KinParams is modified in place, so after this call the caller's own
            // object also has no displacement vectors.
            if (skipDisplacementVectors)
            {
                kinParams.ImageDisplacementVectors = null;
                // The validity field is reset to the zero value of KinParamsState, together with
                // the null vectors.
                kinParams.ImageDisplacementVectorsValid = default(KinParamsState);
            }
            // The single-argument overload of the inner object is called, so the skip flag itself
            // is never forwarded, only its effect on kinParams.
            assemblyControl.WriteKinParams(kinParams);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteKinParams(KinParams kinParams)
        {
            // With false, kinParams reaches the inner object untouched.
            WriteKinParams(kinParams, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GeocomCommand(string command, out string reply)
        {
            assemblyControl.GeocomCommand(command, out reply);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GeocomCommand(string command, out string reply, int timeoutSec)
        {
            // timeoutSec is passed as given, with no range check in this class.
            assemblyControl.GeocomCommand(command, out reply, timeoutSec);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSecurityKey(string key)
        {
            assemblyControl.SetSecurityKey(key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UploadObject(UploadObjectType type, string path)
        {
            // Both arguments are ignored, and the throw happens on every call.
            throw new NotSupportedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SensorDirection GetLaserAngle(out Face face)
        {
            // face is assigned by the inner call. Any exception thrown there leaves it unassigned
            // for the caller.
            return this.assemblyControl.GetLaserAngle(out face);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SensorDirection GetCameraAngle(out Face face)
        {
            return this.assemblyControl.GetCameraAngle(out face);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetTemperature(TemperatureSensorTypes temperatureSensorTypes)
        {
            return assemblyControl.GetTemperature(temperatureSensorTypes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MoveLaser(SensorDirection direction, Face face)
        {
            // Direction and face go through unchecked. Any limits on where the laser may move are
            // not enforced in this class.
            assemblyControl.MoveLaser(direction, face);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MoveCamera(SensorDirection direction, Face face)
        {
            assemblyControl.MoveCamera(direction, face);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartLaserTrigAngle(double az, double el)
        {
            assemblyControl.StartLaserTrigAngle(az, el);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LaserOnOff(bool on)
        {
            assemblyControl.LaserOnOff(on);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetDistance()
        {
            return assemblyControl.GetDistance();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetIncline(out double longitudinal, out double transversal)
        {
            assemblyControl.GetIncline(out longitudinal, out transversal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Control.Status GetStatus()
        {
            // This throws on every call, so code that polls status through this wrapper must catch
            // NotSupportedException.
            throw new NotSupportedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetVelocity(double azVelocity, double elVelocity)
        {
            assemblyControl.SetVelocity(azVelocity, elVelocity);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetInclineSwitch(bool on)
        {
            assemblyControl.SetInclineSwitch(on);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoHoming()
        {
            assemblyControl.DoHoming();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OverrideParameter(OverrideParams parameter, double value)
        {
            assemblyControl.OverrideParameter(parameter, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeCamera()
        {
            assemblyControl.InitializeCamera();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BluetoothLoopback(bool bEnable)
        {
            assemblyControl.BluetoothLoopback(bEnable);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string BluetoothProductionTest(string bdAddr, int timeout = 30)
        {
            // As with ReadKinParams, the 30 default holds only for calls made through this class
            // type.
            return assemblyControl.BluetoothProductionTest(bdAddr, timeout);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetBluetoothDeviceAddress()
        {
            return assemblyControl.GetBluetoothDeviceAddress();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetBluetoothVersionInformation()
        {
            return assemblyControl.GetBluetoothVersionInformation();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CameraIsInitialized()
        {
            return assemblyControl.CameraIsInitialized();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] GrabUncompressedSnapShotImage(int imageWidth, int integrationTime)
        {
            return assemblyControl.GrabUncompressedSnapShotImage(imageWidth, integrationTime);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUniqueId()
        {
            return assemblyControl.GetUniqueId();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateTime GetCurrentLicenseDate()
        {
            return assemblyControl.GetCurrentLicenseDate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCurrentLicenseDate(DateTime dateTime)
        {
            // The DateTime is forwarded as is, including its Kind, with no conversion to local or
            // UTC time.
            assemblyControl.SetCurrentLicenseDate(dateTime);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPowerSwitch(PowerSwitch powerSwitch, bool setPowerOn)
        {
            assemblyControl.SetPowerSwitch(powerSwitch, setPowerOn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetSystemPower()
        {
            return assemblyControl.GetSystemPower();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartTemperatureMonitoring(int timeInterval)
        {
            assemblyControl.StartTemperatureMonitoring(timeInterval);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetTemperatureMonitoring(double deltaTemperature, int time)
        {
            return assemblyControl.GetTemperatureMonitoring(deltaTemperature, time);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopTemperatureMonitoring()
        {
            assemblyControl.StopTemperatureMonitoring();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateTime GetCurrentDateTime()
        {
            return assemblyControl.GetCurrentDateTime();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCurrentDateTime(DateTime dateTime)
        {
            assemblyControl.SetCurrentDateTime(dateTime);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SensorDirection GetLaserAngleAtDist(double distance, out Face face)
        {
            // The distance is passed unchanged, and face is filled by the inner object as in
            // GetLaserAngle.
            return this.assemblyControl.GetLaserAngleAtDist(distance, out face);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SensorDirection GetCameraAngleAtDist(double distance, out Face face)
        {
            return this.assemblyControl.GetCameraAngleAtDist(distance, out face);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Version GetVersionInfo(VersionType versionType)
        {
            return assemblyControl.GetVersionInfo(versionType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetInstrumentType()
        {
            return assemblyControl.GetInstrumentType();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetCounter(CounterType counterType, bool bClear)
        {
            // bClear is forwarded as given. Its effect on the counter is decided entirely by the
            // inner object.
            return assemblyControl.GetCounter(counterType, bClear);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int RunExternalProgram(ProgramType programType)
        {
            return assemblyControl.RunExternalProgram(programType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SwitchLaserPointer(bool on)
        {
            assemblyControl.SwitchLaserPointer(on);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MoveLaserAtDist(double distance, SensorDirection direction, Face face)
        {
            assemblyControl.MoveLaserAtDist(distance, direction, face);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MoveCameraAtDist(double distance, SensorDirection direction, Face face)
        {
            assemblyControl.MoveCameraAtDist(distance, direction, face);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetComputerName(string computerName)
        {
            assemblyControl.SetComputerName(computerName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CommitPersistentData()
        {
            assemblyControl.CommitPersistentData();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnableWriteFilter()
        {
            assemblyControl.EnableWriteFilter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetProductionFlag()
        {
            return assemblyControl.GetProductionFlag();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsWriteFilterEnabled()
        {
            return assemblyControl.IsWriteFilterEnabled();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ReadLcdVcom()
        {
            return assemblyControl.ReadLcdVcom();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteLcdVcom(int aVcomValue, bool withSave, out bool saveAccessOkay)
        {
            // saveAccessOkay comes solely from the inner call. Its value only has meaning together
            // with withSave.
            assemblyControl.WriteLcdVcom(aVcomValue, withSave, out saveAccessOkay);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetEquipmentNo(string equipmentNo)
        {
            assemblyControl.SetEquipmentNo(equipmentNo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetColorGain(float totalredgain, float totalgreengain, float totalbluegain)
        {
            // The three gains are forwarded in red, green, blue order with no scaling or clamping.
            assemblyControl.SetColorGain(totalredgain, totalgreengain, totalbluegain);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConfigureAutoExposure(byte optimalEV, byte hysteresisEV)
        {
            // Both byte values are passed as given, so range handling, if any, is left to the
            // wrapped object.
            assemblyControl.ConfigureAutoExposure(optimalEV, hysteresisEV);
        }
    }
}
