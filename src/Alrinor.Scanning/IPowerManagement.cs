using System;
using System.Collections.Generic;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning
{
    /// <summary>
    /// Enumerate for the scanner's powerable system parts
    /// </summary>
    public enum PowerableSystemParts
    {
        Camera,
        WfdBoard,
        SensorBoard,
        UsbPort,
        WlanDevice,
        ElAxisMotor,
        AzAxisMotor,

        // WARNING: this one has to be last
        AllModules
    }

    /// <summary>
    /// provide services for handling 
    /// power sources (battery, external power supply)
    /// </summary>
    public interface IPowerManagement : IDisposable
    {
        /// <summary>
        /// gets access to the currently used power source ids
        /// </summary>
        INotifyProperty<PowerSourceSelectedId> ActivePowerSource { get; }

        /// <summary>
        /// provides direct access to the power source infos that are read from the baseboard during startup
        /// if other backup power supply is used the infos does not reflect the actual values
        /// </summary>
        Dictionary<PowerSourceId, PowerSourceInfo> PowerSourceInfos { get; }

        /// <summary>
        /// event is raised when when the shut down process is initiated
        /// </summary>
        event Action ShutDownInitiated;

        /// <summary>
        /// event is raised when when the restart process is initiated
        /// </summary>
        event Action RestartInitiated;

        /// <summary>
        /// if maintaining background service start with autorun flag
        /// shut down process is initiated and the application is restarted after the shut down
        /// if not maintaining background service stop with autorun flag
        /// shut down process is initiated and the application is restarted after the user starts it again
        /// </summary>
        void ShutDown();

        /// <summary>
        /// restart process is initiated and the application is restarted after the shut down
        /// </summary>
        void Restart();

        /// <summary>
        /// determines if a shut down request is already pending
        /// </summary>
        bool ShutDownRequestPending { get; }

        /// <summary>
        /// determines if a restart request is already pending
        /// </summary>
        bool RestartRequestPending { get; }

        /// <summary>
        /// determines if the device should start with the auto-run option chosen.
        /// </summary>
        bool AutoRunFlag { get; set; }

        /// <summary>
        /// event is raised when the power source info changes
        /// </summary>
        event EventHandler<EventArgs> PowerInfosChanged;

        /// <summary>
        /// event is raised when the shut down is requested by the device.
        /// </summary>
        event EventHandler ShutdownRequested;

        /// <summary>
        /// Gets the actual overall ScannerSystemPower-Current in Respect to all Power Sources
        /// </summary>
        /// <returns>Actual Current (additional power notation is already included)</returns>
        double GetActualCurrent();

        /// <summary>
        /// gets the power state of the given system part.
        /// since it works for groups of parts, it returns 'true' if at least one of the
        /// parts has power. the given enum must not be 'AllModules'
        /// </summary>
        /// <param name="aPowerableSystemPart">power system part</param>
        /// <returns>true, if power is on</returns>
        bool GetSystemPartPowerState(PowerableSystemParts aPowerableSystemPart);

        /// <summary>
        /// sets the desired system part power to the given state.
        /// The AllModules value can be used for switching all modules, but the Usb must not
        /// be switched on.
        /// </summary>
        /// <param name="aSystemPart">power system part</param>
        /// <param name="setPowerOn">yes, if power should be switched on</param>
        void SetSystemPartPower(PowerableSystemParts aSystemPart, bool setPowerOn);
    }
}
