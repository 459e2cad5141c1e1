using Alrinor.Scanning.Hardware;
using System;

namespace Alrinor.Scanning
{
    /// <summary>
    /// States of the Bluetooth connection
    /// </summary>
    public enum BluetoothConnectionState
    {
        /// <summary>
        /// The bluetooth interface is enabled and connected to a paired device.
        /// </summary>
        EnabledAndConnected = 0,
        /// <summary>
        ///The bluetooth interface is enabled but is not connected to a paired device.
        /// </summary>
        EnabledAndNotConnected = 1,
        /// <summary>
        ///The bluetooth interface is neither powered on nor has a connection.
        /// </summary>
        DisabledAndOffline = 2      
    }

    #region Events

    /// <summary>
    /// Delegate for data recieved via bluetooth
    /// </summary>
    /// <param name="eventArgs"></param>
    public delegate void BluetoothDataReceivedEventHandler(System.EventArgs eventArgs);   

    /// <summary>
    /// Delegate for changes of the wifi connection state
    /// </summary>
    /// <param name="args">The wifi connection message.</param>
    public delegate void ChangedWifiConnectionStateEventHandler(WifiConnectionMessage args);

    /// <summary>
    /// Delegate for changes of the wifi state
    /// </summary>
    /// <param name="args">The event arguments.</param>
    public delegate void ChangedWifiStateEventHandler(System.EventArgs args);

    #endregion

}
