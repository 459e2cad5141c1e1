using System;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Hardware
{
    /// <summary>
    /// allows external acces to the wake up time manager and its attached facilities
    /// </summary>
    public interface IWakeUpManager
    {
        /// <summary>
        /// Indicates if the WakeUpViaTime was trigger for this scan session the standby time of all devices is extended until the Scan finished.
        /// </summary>
        bool IsWakeUpRunning { get; set; }

        /// <summary>
        /// If true disable all(!) tilt correction
        /// </summary>
        bool IsTiltCompensationDeactivated { get; set; }

        /// <summary>
        /// Gets the wake up info for the most recent wakeup times config.
        /// </summary>
        /// <returns>WakeUpInfo</returns>
        WakeUpInfo GetWakeUpInfo();

        /// <summary>
        /// Gets the currently configured wake up session configuration.
        /// </summary>
        WakeUpSessionConfiguration GetWakeUpSessionConfiguration();

        /// <summary>
        /// Sets a new wake up session configuration.
        /// </summary>
        /// <param name="wakeUpSessionConfiguration">wake up session configuration.</param>
        void SetWakeUpSessionConfiguration(WakeUpSessionConfiguration wakeUpSessionConfiguration);

        /// <summary>
        /// Gets the activityGroup for a horizontal azimuth.
        /// </summary>
        /// <param name="currentAz">(hzDirection of the STP) is required to handle both instrument sides correctly</param>
        /// <returns>ActivityGroup</returns>
        ActivityGroup GetActivityGroup(double currentAz);

        /// <summary>
        /// event sent whenever the wake up info has changed
        /// </summary>
        event EventHandler<WakeUpInfoChangedEventArgs> WakeUpInfoChanged;
    }
}
