/*
 * Runs device discovery and lets the user pick a device to connect to. Each UpdateView starts the
 * asynchronous GetDevices call, whose result callback stores the endpoint map, rebuilds Devices,
 * restores the previous selection and sets LocalStoreAvailable. OnConnect then checks the selected
 * device's capabilities and firmware, and publishes its IP through Address or clears it and warns
 * on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.Remote;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View.Model
{
	public class FindDevicesVM : ViewModelBase
	{
		private readonly AsyncFunc<Dictionary<SystemInfo, IPEndPoint>> updateDevices;
		private Dictionary<SystemInfo, IPEndPoint> discoveredDevices;
		private IPAddress[] localComputerAddresses;
		private SystemInfo systemInfo;
		private bool localStoreAvailable;
		private string address;
		private IEnumerable<SystemInfo> devices;

		public FindDevicesVM(IViewContext context) : base(context)
		{
			updateDevices = AsyncFunc.Create<Dictionary<SystemInfo, IPEndPoint>>(
				UDPDiscovery.GetDevices,
				devices =>
				{
					discoveredDevices = devices;
					SystemInfo selected = SystemInfo;

					// Devices is a deferred query over discoveredDevices, re-run on each
					// enumeration: it keeps devices whose serial is longer than two characters or
					// whose machine name matches this computer ignoring case, ordered by serial.
					Devices =
						from device in discoveredDevices.Keys
						where device.SerialNr.Length > 2 ||
							  device.MachineName.Equals(System.Environment.MachineName, StringComparison.OrdinalIgnoreCase)
						orderby device.SerialNr
						select device;

					OnPropertyChanged("Devices");

					if (selected != null)
					{
						// Matching by serial rather than by instance keeps the selection across
						// refreshes; if the device is gone the selection becomes null.
						SystemInfo = Devices.FirstOrDefault(e => e.SerialNr == selected.SerialNr);
					}

					// True when any discovered endpoint's address is one of this computer's own
					// host addresses.
					LocalStoreAvailable = discoveredDevices.Values.Any(e => localComputerAddresses.Contains(e.Address));
				},
				null);

			localComputerAddresses = Dns.GetHostAddresses(Dns.GetHostName());
		}

		public SystemInfo SystemInfo
		{
			get { return systemInfo; }
			set
			{
				// With no current selection the value is always assigned and the event raised,
				// even for null.
				if (systemInfo != null && systemInfo.Equals(value))
					return;

				systemInfo = value;
				OnPropertyChanged("SystemInfo");
			}
		}

		public bool LocalStoreAvailable
		{
			get { return localStoreAvailable; }
			set
			{
				if (localStoreAvailable == value)
					return;
				localStoreAvailable = value;
				OnPropertyChanged("LocalStoreAvailable");
			}
		}

		public string Address
		{
			get { return address; }
			private set { address = value; }
		}

		public IEnumerable<SystemInfo> Devices
		{
			get { return devices; }
			private set { devices = value; }
		}

		public bool OnCanConnect()
		{
			return SystemInfo != null;
		}

		public void OnConnect()
		{
			try
			{
				if (SystemInfo.CanStoreOnRemoteComputer() == false)
				{
					Environment.StoreOnRemoteComputer = false;
				}

				Environment.CanMonitoring = SystemInfo.CanMonitoring();

				Version deviceVersion = new Version(SystemInfo.FirmwareNr);
				Version modelVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
				// Compares major, then minor divided by ten, so only the tens of the minor count:
				// model 2.35 against firmware 2.41 gives 3 < 4 and warns, against 2.39 gives 3 ==
				// 3 and does not.
				if ((modelVersion.Major < deviceVersion.Major) ||
					((modelVersion.Major == deviceVersion.Major) &&
					((modelVersion.Minor / 10) < (deviceVersion.Minor / 10))))
				{
					MessageBoxOk("Warning", "The firmware of the selected device is newer as the Simulator." +
					"\nSome functions may not work as expected.", MessageBoxImage.Warning);
				}

				// A selection missing from the map, or an unparsable firmware string above, throws
				// and ends in the catch.
				IPEndPoint endpoint = discoveredDevices[SystemInfo];
				IPAddress ip = endpoint.Address;
				Address = ip.ToString();
			}
			catch (Exception ex)
			{
				Address = null;
				PanelStack.SetOverlayPanel(MessageBoxVM.CreateOk("Warning", "Could not connect to the selected device.\n{0}", Context, null, MessageBoxImage.Warning, ex.Message));
			}
		}

		public override void UpdateView()
		{
			updateDevices.Call();
			base.UpdateView();
		}

		public override bool ShowBackButton => false;
	}
}
