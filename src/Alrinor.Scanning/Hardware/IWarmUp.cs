namespace Alrinor.Scanning.Hardware
{
    /// <summary>
    /// Provides access for the WarmUp process
    /// </summary>
    public interface IWarmUp
    {
        /// <summary>
        /// the requested Velocity of the Elevation Axis
        /// </summary>
        AngularVelocity RequestedElevationVelocity { get; set; }

        /// <summary>
        /// The actual Velocity of the Elevation Axis
        /// </summary>
        AngularVelocity ActualElevationVelocity { get; }

        /// <summary>
        /// The actual System Current (including Backlights, exclusive USB and WLAN)
        /// </summary>
        double ActualOverallSystemCurrent { get; }

        /// <summary>
        /// Gets the Elevation MotorVoltage for the WarmUp process
        /// </summary>
        double ActualElMotorVoltage { get; }

        /// <summary>
        /// determines wether at least one External Battery is connected or nor
        /// </summary>
        bool IsExtPowerSource { get; }

        /// <summary>
        /// Determines wether the Azimuth Motor is switched on or off
        /// </summary>
        bool AzimuthMotorSwitch { get; set; }
    }
}
