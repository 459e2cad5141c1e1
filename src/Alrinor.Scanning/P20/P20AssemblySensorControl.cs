/*
 * Forwards assembly-tool commands to the sensor, the kinematic module, the power management and
 * the licence manager, and keeps a temperature record of its own. StartTemperatureMonitoring fills
 * a sample list from a timer callback, GetTemperatureMonitoring reads it and
 * StopTemperatureMonitoring ends it; the list is guarded by locking on itself. Reading a laser or
 * camera direction takes the sensor's current ori angles through the kinematic forward path.
 * Moving to one runs the backward path and sends only the resulting ori angles to the sensor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// The sensor-level commands of the assembly and production tools, on the sensor board, the
    /// kinematic module and the power management. Laser and camera directions are those seen at a
    /// given distance (the kinematic module's laser or camera path with tilt). Counters, external
    /// programs, the LCD's Vcom, the write filter and parameter overrides belong to the scanner's
    /// own boards and system image and fail here with a message.
    /// </summary>
    public class P20AssemblySensorControl : IAssemblySensorControl
    {
        private readonly ISensor _sensor;
        private readonly IPointKinModule _kinModule;
        private readonly IPowerManagement _powerManagement;
        private readonly ILicenseManager _licenseManager;
        /// <summary>
        /// Samples of UTC time and degrees Celsius in arrival order; the timer adds to it on a pool
        /// thread, so every access locks the list.
        /// </summary>
        private readonly List<Tuple<DateTime, double>> _temperatures = new List<Tuple<DateTime, double>>();
        /// <summary>
        /// Null while no monitoring runs; each start replaces it and each stop disposes it and sets
        /// it back to null.
        /// </summary>
        private Timer _temperatureTimer;

        public P20AssemblySensorControl(ISensor sensor, IPointKinModule kinModule, IPowerManagement powerManagement, ILicenseManager licenseManager)
        {
            _sensor = sensor;
            _kinModule = kinModule;
            _powerManagement = powerManagement;
            _licenseManager = licenseManager;
        }

        public void GeocomCommand(string request, out string reply)
        {
            _sensor.GeocomCommand(request, out reply);
        }

        public void GeocomCommand(string request, out string reply, int timeoutSec)
        {
            _sensor.GeocomCommand(request, out reply, timeoutSec);
        }

        public double GetTemperature(TemperatureSensorTypes temperatureSensorTypes)
        {
            return _sensor.GetTemperature(temperatureSensorTypes);
        }

        public KinParams ReadKinParams()
        {
            return _kinModule.CorrectionParameters;
        }

        /// <summary>
        /// Applies the parameters and keeps them in the user's kinParams.bin, which the system reads at start.
        /// </summary>
        public void WriteKinParams(KinParams kinParams)
        {
            _kinModule.CorrectionParameters = kinParams;
            // The module already uses the new parameters before the file is written, so a failing
            // write still leaves them applied for this session.
            KinParams.WriteParamsToFile(kinParams, Path.Combine(ScannerEnvironment.Instance.UserMachineConfigFolder, "kinParams.bin"));
        }

        /// <summary>
        /// Records the sensor board's temperature every <paramref name="timeInterval"/> ms.
        /// </summary>
        public void StartTemperatureMonitoring(int timeInterval)
        {
            // Stopping first keeps two timers from feeding one list, and clearing makes the
            // recorded span start at the new run's first sample.
            StopTemperatureMonitoring();
            lock (_temperatures)
            {
                _temperatures.Clear();
            }
            // A due time of 0 takes the first sample at once, then one every timeInterval ms; a
            // timeInterval of 0 gives a single sample. The sensor is read outside the lock, so a
            // slow read does not block GetTemperatureMonitoring.
            _temperatureTimer = new Timer(_ =>
            {
                double celsius = _sensor.GetTemperature(TemperatureSensorTypes.SensorBoard);
                lock (_temperatures)
                {
                    _temperatures.Add(Tuple.Create(DateTime.UtcNow, celsius));
                }
            }, null, 0, timeInterval);
        }

        /// <summary>
        /// Whether the temperature recorded over the last <paramref name="time"/> seconds stayed within
        /// <paramref name="deltaTemperature"/> °C; false until that span is recorded.
        /// </summary>
        public bool GetTemperatureMonitoring(double deltaTemperature, int time)
        {
            lock (_temperatures)
            {
                // The record must span at least time seconds from first to last sample, e.g.
                // samples at 0, 10 and 20 s with time 30 span only 20 s and give false.
                if (_temperatures.Count == 0 || (_temperatures[_temperatures.Count - 1].Item1 - _temperatures[0].Item1).TotalSeconds < time)
                {
                    return false;
                }
                // The window reaches back time seconds from the newest sample and includes a
                // sample exactly on its edge; older samples stay in the list but are skipped. E.g.
                // samples at 0, 10, 20, 30 and 40 s reading 20.0, 20.4, 20.1, 20.3 and 20.2 °C
                // with time 30 keep 10 to 40 s, a spread of 0.3 °C, so a deltaTemperature of 0.5
                // gives true.
                DateTime from = _temperatures[_temperatures.Count - 1].Item1.AddSeconds(-time);
                double min = double.MaxValue, max = double.MinValue;
                // The newest sample always falls in the window, so min and max are always set;
                // with time 0 it is the only one, the spread is 0 and any non-negative
                // deltaTemperature gives true.
                foreach (var sample in _temperatures)
                {
                    if (sample.Item1 >= from)
                    {
                        min = Math.Min(min, sample.Item2);
                        max = Math.Max(max, sample.Item2);
                    }
                }
                return max - min <= deltaTemperature;
            }
        }

        public void StopTemperatureMonitoring()
        {
            if (_temperatureTimer != null)
            {
                _temperatureTimer.Dispose();
                _temperatureTimer = null;
            }
        }

        public void SetPowerSwitch(PowerSwitch powerSwitch, bool setPowerOn)
        {
            switch (powerSwitch)
            {
                // Both reboot kinds restart the whole system and ignore setPowerOn.
                case PowerSwitch.PowerReboot:
                case PowerSwitch.PowerHardReboot:
                    _powerManagement.Restart();
                    return;
                case PowerSwitch.PowerCamera:
                    _powerManagement.SetSystemPartPower(PowerableSystemParts.Camera, setPowerOn);
                    return;
                case PowerSwitch.PowerLidar:
                    _powerManagement.SetSystemPartPower(PowerableSystemParts.WfdBoard, setPowerOn);
                    return;
                case PowerSwitch.PowerElAxisMotor:
                    _powerManagement.SetSystemPartPower(PowerableSystemParts.ElAxisMotor, setPowerOn);
                    return;
                case PowerSwitch.PowerAzAxisMotor:
                    _powerManagement.SetSystemPartPower(PowerableSystemParts.AzAxisMotor, setPowerOn);
                    return;
                case PowerSwitch.PowerSensorBoard:
                    _powerManagement.SetSystemPartPower(PowerableSystemParts.SensorBoard, setPowerOn);
                    return;
                case PowerSwitch.PowerUsbPort:
                    _powerManagement.SetSystemPartPower(PowerableSystemParts.UsbPort, setPowerOn);
                    return;
                case PowerSwitch.PowerWlanDevice:
                    _powerManagement.SetSystemPartPower(PowerableSystemParts.WlanDevice, setPowerOn);
                    return;
                // Any switch not listed above switches all modules together.
                default:
                    _powerManagement.SetSystemPartPower(PowerableSystemParts.AllModules, setPowerOn);
                    return;
            }
        }

        /// <summary>
        /// The current the whole system draws, in ampere.
        /// </summary>
        public double GetSystemPower()
        {
            // Units are those that GetActualCurrent reports.
            return _powerManagement.GetActualCurrent();
        }

        public SensorDirection GetLaserAngleAtDist(double distance, out Face face)
        {
            // The sensor's present angles with the given distance as range in metres go through
            // the forward path; only the direction is returned, not the computed distance.
            var result = _kinModule.LaserAndTiltForward(CurrentOriVector(distance));
            face = result.Item2;
            return result.Item1.Direction;
        }

        public SensorDirection GetCameraAngleAtDist(double distance, out Face face)
        {
            var result = _kinModule.CameraAndTiltForward(CurrentOriVector(distance));
            face = result.Item2;
            return result.Item1.Direction;
        }

        /// <summary>
        /// Only the listed version types have a source here; any other type throws
        /// NotSupportedException.
        /// </summary>
        public Version GetVersionInfo(VersionType versionType)
        {
            switch (versionType)
            {
                case VersionType.P20Sb2SoftwareVersion:
                    return _sensor.GetSWVersionSB2();
                case VersionType.P20WfdSoftwareVersion:
                    return _sensor.GetSWVersionWFD();
                case VersionType.P20HardwareRevision:
                    return _sensor.GetHWVersion();
                case VersionType.P20OperatingSystemVersion:
                    return _sensor.GetOSVersion();
                case VersionType.P20OverallBuildSoftwareVersion:
                    return _licenseManager.OverAllFwPackageVersionInfo;
                default:
                    throw new NotSupportedException(string.Format("No version of {0} is known here.", versionType));
            }
        }

        public int GetCounter(CounterType counterType, bool bClear)
        {
            throw OnScannerOnly("The sensor board's counters");
        }

        public int RunExternalProgram(ProgramType programType)
        {
            throw OnScannerOnly("The external programs");
        }

        public void SwitchLaserPointer(bool on)
        {
            _sensor.LaserPointerActive = on;
        }

        public void MoveLaserAtDist(Distance distance, SensorDirection direction, Face face)
        {
            // The direction and distance form a base frame point; the backward path finds the ori
            // angles reaching it in the given face, and only those angles are sent, not the range.
            MoveTo(_kinModule.LaserAndTiltBackward(new SensorVector(direction, distance), face));
        }

        public void MoveCameraAtDist(double distance, SensorDirection direction, Face face)
        {
            MoveTo(_kinModule.CameraAndTiltBackward(new SensorVector(direction, distance), face));
        }

        public void CommitPersistentData()
        {
            throw OnScannerOnly("The write filter");
        }

        public void EnableWriteFilter()
        {
            throw OnScannerOnly("The write filter");
        }

        public bool IsWriteFilterEnabled()
        {
            // Answers false instead of throwing, unlike the other write filter calls.
            return false;
        }

        public int ReadLcdVcom()
        {
            throw OnScannerOnly("The display's Vcom");
        }

        public void WriteLcdVcom(int aVcomValue, bool withSave)
        {
            throw OnScannerOnly("The display's Vcom");
        }

        public void OverrideParameter(OverrideParams parameter, double value)
        {
            throw OnScannerOnly("The sensor board's parameter overrides");
        }

        private OriVector CurrentOriVector(double distance)
        {
            double az, el;
            // The sensor reports its angles in radians, which the Angle values are built from.
            _sensor.GetOriAngle(out az, out el);
            return OriVector.FromDirectionAndRange(new OriDirection(Angle.FromRadian(az), Angle.FromRadian(el)), Distance.FromMeters(distance));
        }

        private void MoveTo(OriVector ori)
        {
            // Sends azimuth and elevation in radians; the range of the ori vector is not used.
            _sensor.MoveToOri(ori.Direction.Az.Radian, ori.Direction.El.Radian);
        }

        private static Exception OnScannerOnly(string what)
        {
            // Returns the exception instead of throwing it, so callers write throw
            // OnScannerOnly(...) and every path of their method ends in a throw.
            return new NotSupportedException(what + " exist only on the scanner.");
        }
    }
}
