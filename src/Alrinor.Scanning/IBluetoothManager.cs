using System;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning
{
    /// <summary>
    /// Interface for managing the Bluetooth module.
    /// </summary>
    public interface IBluetoothManager : IDisposable
    {
        /// <summary>
        /// Gets the state of the Bluetooth module.
        /// </summary>
        BluetoothState State { get; }

        /// <summary>
        /// Initializes the module on the given COM port.
        /// </summary>
        /// <param name="comPort">The COM port.</param>
        void Initialize(int comPort);

        /// <summary>
        /// Gets the Bluetooth configuration.
        /// </summary>
        BluetoothConfiguration GetBluetoothConfiguration();

        /// <summary>
        /// Sets the Bluetooth configuration.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        void SetBluetoothConfiguration(BluetoothConfiguration configuration);

        /// <summary>
        /// Sets the Bluetooth configuration and attaches a handler for received data.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="handler">The handler for received data.</param>
        void SetBluetoothConfiguration(BluetoothConfiguration configuration, BluetoothDataReceivedEventHandler handler);

        /// <summary>
        /// Configures the module again.
        /// </summary>
        void ReConfigureModule();

        /// <summary>
        /// Enables the module.
        /// </summary>
        void EnableModule();

        /// <summary>
        /// Disables the module.
        /// </summary>
        void DisableModule();

        /// <summary>
        /// Enables or disables the Bluetooth loopback.
        /// </summary>
        /// <param name="bEnable">if set to <c>true</c> the loopback is enabled.</param>
        void BluetoothLoopback(bool bEnable = true);

        /// <summary>
        /// Runs the Bluetooth production test.
        /// </summary>
        /// <param name="bdAddr">The device address.</param>
        /// <param name="buildConnectionTimeMs">The time allowed to build the connection, in milliseconds.</param>
        string BluetoothProductionTest(string bdAddr, int buildConnectionTimeMs);

        /// <summary>
        /// Gets the connection state.
        /// </summary>
        BluetoothConnectionState GetConnectionState();

        /// <summary>
        /// Attaches a handler for received data.
        /// </summary>
        /// <param name="handler">The handler.</param>
        void AttachDataReceivedHandler(BluetoothDataReceivedEventHandler handler);

        /// <summary>
        /// Reads the device address.
        /// </summary>
        string ReadDeviceAddress();

        /// <summary>
        /// Reads the version information.
        /// </summary>
        string ReadVersionInformation();

        /// <summary>
        /// Occurs when the state changes.
        /// </summary>
        event EventHandler<BluetoothStateChangedEventArgs> StateChanged;
    }
}
