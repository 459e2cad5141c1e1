/*
 * Keeps the link's switch, name and state in memory and turns them into configuration and
 * connection-state results. Anything that would reach the module itself throws
 * NotSupportedException in this class. Setting a configuration stores the switch and name, then
 * calls the virtual ReConfigureModule, which picks EnableModule or DisableModule; here both throw,
 * so the call ends in that exception after the values are stored. A subclass overriding them must
 * update _state for StateChanged to fire.
 */
using System;
using System.Diagnostics;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// The Bluetooth link to the handheld device: keeps the configuration, follows its switch (on and
    /// automatic enable the module) and reports the state. The module itself sits on a serial port of
    /// the scanner (Initialize); that port and the module's commands exist only on the scanner, so off
    /// the scanner they fail with a message. BluetoothManagerSimulation replaces the module.
    /// </summary>
    public class PXXBluetoothManager : IBluetoothManager
    {
        protected static readonly TraceSource Tracer = new TraceSource("BLUETOOTH");
        /// <summary>
        /// NotSet until a configuration is applied.
        /// </summary>
        protected BluetoothSwitch _bluetoothSwitch = BluetoothSwitch.NotSet;
        /// <summary>
        /// Nothing in this class changes it, so it stays Unknown unless a subclass sets it.
        /// </summary>
        protected BluetoothState _state = BluetoothState.Unknown;
        private readonly ILicenseManager _licenseManager;
        /// <summary>
        /// Null until configured; until then the reported name falls back to the license serial
        /// number.
        /// </summary>
        private string _name;

        public PXXBluetoothManager(ILicenseManager licenseManager, IP20BaseBoard theBaseBoard)
        {
            _licenseManager = licenseManager;
        }

        public BluetoothState State
        {
            get { return _state; }
        }

        public event EventHandler<BluetoothStateChangedEventArgs> StateChanged;

        public virtual void Initialize(int comPort)
        {
            throw NoModule(string.Format("COM{0}", comPort));
        }

        public BluetoothConfiguration GetBluetoothConfiguration()
        {
            return new BluetoothConfiguration
            {
                BluetoothSwitch = _bluetoothSwitch,
                State = _state,
                Name = _name ?? _licenseManager.SerialNumber
            };
        }

        public void SetBluetoothConfiguration(BluetoothConfiguration configuration)
        {
            _bluetoothSwitch = configuration.BluetoothSwitch;
            _name = configuration.Name;
            // The old state is captured before reconfiguring, and the event fires only when it
            // differs afterwards; a change from On to Connected fires once with Connected.
            BluetoothState oldState = _state;
            ReConfigureModule();
            if (oldState != _state)
            {
                var handler = StateChanged;
                if (handler != null)
                {
                    handler(this, new BluetoothStateChangedEventArgs(_state));
                }
            }
        }

        public void SetBluetoothConfiguration(BluetoothConfiguration configuration, BluetoothDataReceivedEventHandler handler)
        {
            // The handler is attached first; in this class attaching throws, so the configuration
            // is not stored.
            AttachDataReceivedHandler(handler);
            SetBluetoothConfiguration(configuration);
        }

        public virtual void ReConfigureModule()
        {
            // Both On and Automatic enable the module; every other switch value, including NotSet,
            // disables it.
            if (_bluetoothSwitch == BluetoothSwitch.BluetoothOn || _bluetoothSwitch == BluetoothSwitch.BluetoothAutomatic)
            {
                EnableModule();
            }
            else
            {
                DisableModule();
            }
        }

        public virtual void EnableModule()
        {
            throw NoModule();
        }

        public virtual void DisableModule()
        {
            throw NoModule();
        }

        public void BluetoothLoopback(bool bEnable = true)
        {
            throw NoModule();
        }

        public string BluetoothProductionTest(string bdAddr, int buildConnectionTimeMs)
        {
            throw NoModule();
        }

        public BluetoothConnectionState GetConnectionState()
        {
            // Every state other than Connected and On, including Unknown, reports the link as
            // disabled and offline.
            switch (_state)
            {
                case BluetoothState.Connected:
                    return BluetoothConnectionState.EnabledAndConnected;
                case BluetoothState.On:
                    return BluetoothConnectionState.EnabledAndNotConnected;
                default:
                    return BluetoothConnectionState.DisabledAndOffline;
            }
        }

        public virtual void AttachDataReceivedHandler(BluetoothDataReceivedEventHandler handler)
        {
            throw NoModule();
        }

        public string ReadDeviceAddress()
        {
            throw NoModule();
        }

        public string ReadVersionInformation()
        {
            throw NoModule();
        }

        public void Dispose()
        {
        }

        private static Exception NoModule(string port = null)
        {
            // With a port the message names it, for example " on COM3" when Initialize was given
            // port 3.
            return new NotSupportedException(string.Format("No Bluetooth module is attached{0}: the module exists only on the scanner.", port == null ? string.Empty : " on " + port));
        }
    }
}
