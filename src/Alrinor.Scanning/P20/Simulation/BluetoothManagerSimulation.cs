/*
 * Stands in for the Bluetooth hardware by keeping only an on or off state. Reconfiguring maps the
 * inherited switch setting to that state, while initialization and data handler attachment do
 * nothing.
 */
using System;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.P20.Simulation
{
	/// <summary>
	/// Simulated implementation of the Bluetooth manager.
	/// </summary>
	public class BluetoothManagerSimulation : PXXBluetoothManager
	{
        /// <summary>
		/// The Constructor
		/// </summary>
		/// <param name="licenseManager">Instance of <see cref="ILicenseManager"/> to access Licenses.</param>
		/// <param name="theBaseBoard">Hardware board.</param>
		public BluetoothManagerSimulation(ILicenseManager licenseManager, IP20BaseBoard theBaseBoard)
			: base(licenseManager, theBaseBoard)
		{
		}
		
		/// <summary>
		/// Does nothing in the simulation.
		/// </summary>
		/// <param name="comPort">COM port.</param>
		public override void Initialize(int comPort)
		{
        }
		
		/// <summary>
		/// Reconfigures the module and set module into one of the states:
		/// On or Off.
		/// </summary>
		public override void ReConfigureModule()
		{
			// Both On and Auto switch settings enable the module; any other setting disables it.
			if (_bluetoothSwitch == BluetoothSwitch.BluetoothOn ||
				_bluetoothSwitch == BluetoothSwitch.BluetoothAutomatic)
			{
				EnableModule();
			}
			else
			{
				DisableModule();
			}
		}

		/// <summary>
		/// Sets the simulated module state to on.
		/// </summary>
		public override void EnableModule()
		{
			// The state passes through Unknown before ending at On, so after the call it always
			// reads On.
			_state = BluetoothState.Unknown;
			_state = BluetoothState.On;
		}

		/// <summary>
		/// Sets the simulated module state to off.
		/// </summary>
		public override void DisableModule()
		{
			// Disabling needs no intermediate state, so the value is set to Off directly.
			_state = BluetoothState.Off;
		}

		/// <summary>
		/// Ignores the handler in the simulation.
		/// </summary>
		/// <param name="handler">Delegate for data received events.</param>
		public override void AttachDataReceivedHandler(BluetoothDataReceivedEventHandler handler)
		{
        }
    }
}
