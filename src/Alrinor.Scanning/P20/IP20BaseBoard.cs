using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// The scanner's base board: identity of the instrument, power sources and switches, the buzzer,
    /// the accelerometer and the hard shutdown line.
    /// </summary>
    public interface IP20BaseBoard
    {
        /// <summary>
        /// Setting it true cuts the power of the whole system.
        /// </summary>
        bool HardSystemShutDown { get; set; }

        ScannerType ScannerType { get; }

        string SerialNumber { get; }

        string EquipmentNumber { get; set; }

        ulong UniqueId { get; }

        /// <summary>
        /// Whether the base board starts the system again on its own once power is back.
        /// </summary>
        bool AutoRun { get; set; }

        PowerSourceSelectedId ActivePowerSource { get; }

        PowerSourceInfo GetPowerSourceInfo(PowerSourceId powerSourceId);

        /// <summary>
        /// Current drawn by the whole system, in ampere.
        /// </summary>
        double GetSystemCurrent();

        bool GetPowerSwitch(PowerableSystemParts part);

        void SetPowerSwitch(PowerableSystemParts part, bool on);

        void Beep(int durationInMilliseconds);

        /// <summary>
        /// Vertical acceleration in g, positive when the scanner stands upright.
        /// </summary>
        double ReadVerticalAcceleration();

        void SetLaserPlummet(bool on, int intensity);

        /// <summary>
        /// Backlight of the display, in percent.
        /// </summary>
        int DisplayBrightness { get; set; }
    }
}
