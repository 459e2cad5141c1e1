using System;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning
{
    public interface IAssemblySensorControl : IOverrideableParams
    {
        /// <summary>
        /// Sends the geocom command to the TMC, which sends it to the Server.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="reply">The reply.</param>
        void GeocomCommand(string request, out string reply);

        /// <summary>
        /// Sends the geocom command to the TMC, which sends it to the Server.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="reply">The reply.</param>
        /// <param name="timeoutSec">The timeout</param>
        void GeocomCommand(string request, out String reply, int timeoutSec);

        /// <summary>
        /// Gets the temperature.
        /// </summary>
        /// <param name="temperatureSensorTypes">The temperature sensor types.</param>
        Double GetTemperature(TemperatureSensorTypes temperatureSensorTypes);

        /// <summary>
        /// Reads the kin params.
        /// </summary>
        KinParams ReadKinParams();

        /// <summary>
        /// Writes the kin params.
        /// </summary>
        /// <param name="kinParams">The kin params.</param>
        void WriteKinParams(KinParams kinParams);

        /// <summary>
        /// Starts the temperature monitoring.
        /// </summary>
        /// <param name="timeInterval">The time interval.</param>
        void StartTemperatureMonitoring(int timeInterval);

        /// <summary>
        /// Gets the temperature monitoring.
        /// </summary>
        /// <param name="deltaTemperature">The delta temperature.</param>
        /// <param name="time">The time.</param>
        bool GetTemperatureMonitoring(Double deltaTemperature, int time);

        /// <summary>
        /// Stops the temperature monitoring.
        /// </summary>
        void StopTemperatureMonitoring();

        /// <summary>
        /// Sets the power switch.
        /// </summary>
        /// <param name="powerSwitch">The power switch.</param>
        /// <param name="setPowerOn">if set to <c>true</c> [set power on].</param>
        void SetPowerSwitch(PowerSwitch powerSwitch, Boolean setPowerOn);
        /// <summary>
        /// Gets the system power.
        /// </summary>
        double GetSystemPower();
        /// <summary>
        /// Gets the laser angle at a distance.
        /// </summary>
        /// <param name="distance">The distance.</param>
        /// <param name="face">The face.</param>
        SensorDirection GetLaserAngleAtDist(double distance, out Face face);

        /// <summary>
        /// Gets the camera angle at a distance.
        /// </summary>
        /// <param name="distance">The distance.</param>
        /// <param name="face">The face.</param>
        SensorDirection GetCameraAngleAtDist(double distance, out Face face);

        /// <summary>
        /// Gets the version info.
        /// </summary>
        /// <param name="versionType">Type of the version.</param>
        Version GetVersionInfo(VersionType versionType);

        /// <summary>
        /// Gets the counter.
        /// </summary>
        /// <param name="counterType">Type of the counter.</param>
        /// <param name="bClear">if set to <c>true</c> [b clear].</param>
        int GetCounter(CounterType counterType, Boolean bClear);

        /// <summary>
        /// Runs the external program.
        /// </summary>
        /// <param name="programType">Type of the program.</param>
        Int32 RunExternalProgram(ProgramType programType);


        /// <summary>
        /// Switches the laser pointer.
        /// </summary>
        /// <param name="on">If set to True, the laser is switched on else off.</param>
        void SwitchLaserPointer(Boolean on);

        /// <summary>
        /// Moves the laser at a distance.
        /// </summary>
        /// <param name="distance">The distance.</param>
        /// <param name="direction">The direction.</param>
        /// <param name="face">The face.</param>
        void MoveLaserAtDist(Distance distance, SensorDirection direction, Face face);

        /// <summary>
        /// Moves the camera at a distance.
        /// </summary>
        /// <param name="distance">The distance.</param>
        /// <param name="direction">The direction.</param>
        /// <param name="face">The face.</param>
        void MoveCameraAtDist(double distance, SensorDirection direction, Face face);

        /// <summary>
        /// Triggers committing of all persistent data to the underlying file system. 
        /// Important for the NAND devices to prevent power shutdowns from causing data loss.
        /// </summary>
        void CommitPersistentData();

        /// <summary>
        /// Enable write filter.
        /// </summary>
        void EnableWriteFilter();

        /// <summary>
        /// Check if write filter enabled.
        /// </summary>
        bool IsWriteFilterEnabled();

        /// <summary>
        /// Reads the lcd vcom.
        /// </summary>
        int ReadLcdVcom();

        /// <summary>
        /// Writes the lcd vcom.
        /// </summary>
        void WriteLcdVcom(int aVcomValue, bool withSave);
    }
}
