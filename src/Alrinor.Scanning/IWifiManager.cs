using System;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning
{
    /// <summary>
    /// well defined state of the Wifi connection
    /// </summary>
    public enum WifiConnectionState
    {
        EnabledAndConnected,
        EnabledAndNotConnected,
        DisabledAndOffline
    }

    /// <summary>
    /// defines main interface for all wifi related
    /// functionality
    /// </summary>
    public interface IWifiManager : IDisposable
    {
        /// <summary>
        /// gets the current configuration availablity.
        /// </summary>
        WifiState State { get; }

        /// <summary>
        /// Initializes the wifi manager.
        /// Has to be called before everything else.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Gets the current wifi hotspot configuration.
        /// </summary>
        /// <returns>configuration object</returns>
        WifiConfiguration GetWifiConfiguration();

        /// <summary>
        /// Sets the wifi hotspot configuration
        /// </summary>
        /// <param name="configuration">configuration object</param>
        void SetWifiConfiguration(WifiConfiguration configuration);

        /// <summary>
        /// Reconfigures and resets the wifi module with the given
        /// configuration.
        /// Note to call GetWifiConfiguration before calling this
        /// method, if the calling routine doesn't localy know the
        /// current default configuration parameters.
        /// </summary>
        void ReConfigureModule();

        /// <summary>
        /// Power on the wifi module.
        /// </summary>
        void EnableModule();

        /// <summary>
        /// Power off the wifi module.
        /// </summary>
        void DisableModule();

        /// <summary>
        /// starts the IPerf-daemon for network perfomance tests
        /// </summary>
        void EnableIPerf();

        /// <summary>
        /// stops the IPerf-daemon for network perfomance tests
        /// </summary>
        void DisableIPerf();

        /// <summary>
        /// Checks whether the defined WiFi access point is detected as being available.
        /// </summary>
        /// <returns>True if it is available</returns>
        bool IsWifiAccessPointAvailable();

        /// <summary>
        /// Describes the well defined state of the Wifi connection from an
        /// interoperability point of view.
        /// </summary>
        WifiConnectionState GetConnectionState();

        /// <summary>
        /// external registerable event, which will be invoked before the WifiManager changes the FieldPC7 module
        /// physical power state for e. g. to prevent a suspend while handling a wifi association.
        /// </summary>
        event ChangedWifiStateEventHandler WifiStateChanged;

        /// <summary>
        /// Event that is fired in case of WifiConnectionState changes
        /// </summary>
        event ChangedWifiConnectionStateEventHandler WifiConnectionStateChanged;
    }
}
