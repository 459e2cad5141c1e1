/*
 * Keeps a list of scanners found by UDP discovery and lets the user connect, disconnect and open
 * storage or device-option dialogs for the selected one. A dispatcher timer starts discovery every
 * 500 ms, and OnDevicesDiscovered merges each result into deviceList and then publishes a new
 * sorted Devices collection. Events from ContextManager update the Connected and
 * StoreOnRemoteComputer flags on items already listed. A change to the AutoConnect setting lets
 * auto-connect run again on the next discovery.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Threading;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Remote;
using Alrinor.Scanning.View.Infrastructure.Annotations;
using Alrinor.Scanning.View.Managers;
using Alrinor.Scanning.View.ViewModels;
using Alrinor.Scanning.View.WindowService;

namespace Alrinor.Scanning.View.Model
{
    public sealed class DeviceManagerViewModel : INotifyPropertyChanged
    {
        private readonly AsyncFunc<Dictionary<SystemInfo, IPEndPoint>> discoverCommand;
        private readonly ContextManager contextManager;
        private readonly TraceSource _trace = new TraceSource("Simulator");
        /// <summary>
        /// Becomes true once ConnectAllDevices has connected something. This makes auto-connect
        /// happen once, until OnConfigurationChanged resets it.
        /// </summary>
        private bool autoConnect;
        private DeviceListItem selectedDevice;
        /// <summary>
        /// Master list kept across discovery runs, so item objects and their flags survive. Devices
        /// is rebuilt from it as a sorted copy.
        /// </summary>
        private readonly IList<DeviceListItem> deviceList;
        private ObservableCollection<DeviceListItem> devices;

        public DeviceListItem SelectedDevice
        {
            get { return selectedDevice; }
            set
            {
                // Uses reference comparison, so restoring the same item after Devices is rebuilt
                // raises no notification.
                if (ReferenceEquals(selectedDevice, value)) return;
                selectedDevice = value;
                OnPropertyChanged("SelectedDevice");
            }
        }

        public ObservableCollection<DeviceListItem> Devices { 
            get { return devices; }
            private set {
                // ObservableCollection compares by reference, and OnDevicesDiscovered always
                // passes a new one, so every discovery run raises the Devices notification.
                if (Equals(value, devices)) return;
                devices = value;
                OnPropertyChanged("Devices");
            } 
        }

        public DeviceManagerViewModel(ContextManager contextManager)
        {
            this.contextManager = contextManager;
            this.contextManager.DeviceConnected += DeviceConnected;
            this.contextManager.StorageSettingChanged += StorageSettingChanged;
            this.contextManager.GlobalConfiguration.PropertyChanged += OnConfigurationChanged;
            deviceList = new List<DeviceListItem>();
            // Each discovery result is passed to OnDevicesDiscovered.
            discoverCommand = AsyncFunc.Create(UDPDiscovery.GetDevices, OnDevicesDiscovered);
            Dns.GetHostAddresses(Dns.GetHostName());
            // DispatcherTimer ticks run on the UI thread, so every 500 ms a discovery call is
            // started from there.
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
            timer.Tick += (c, e) => discoverCommand.Call();
            timer.Start();
        }

        public bool OnCanConnect()
        {
            return SelectedDevice != null && !SelectedDevice.Connected;
        }

        public void OnConnect()
        {
            if (!OnCanConnect()) return;
            contextManager.ConnectDevice(SelectedDevice.SerialNr);
            _trace.TraceInformation("Connecting to scanner {0}", SelectedDevice.SerialNr);
        }

        public bool OnCanDisconnect()
        {
            return SelectedDevice != null && SelectedDevice.Connected;
        }

        public void OnDisconnect()
        {
            if (!OnCanDisconnect()) return;
            contextManager.DisconnectDevice(SelectedDevice.SerialNr);
            _trace.TraceEvent(TraceEventType.Warning, 0, "Disonnecting to scanner {0}", SelectedDevice.SerialNr);
        }

        public bool OnCanOpenMenuDialog(string dialogId)
        {
            switch (dialogId)
            {
                case "storage":
                    // Remote storage can be configured only for devices that support it and are
                    // not connected.
                    return SelectedDevice != null && SelectedDevice.CanStoreOnRemoteComputer && !SelectedDevice.Connected;
                case "deviceOptions":
                    return(SelectedDevice!= null && !SelectedDevice.Connected);
                // Any other id counts as enabled, although OnOpenMenuDialog opens nothing for it.
                default:
                    return true;
            }
        }

        public void OnOpenMenuDialog(string dialogId)
        {
            switch (dialogId)
            {
                case "storage":
                    // The dialog is queued on the dispatcher, so this method returns before the
                    // dialog is shown.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // At most 5 devices may use remote storage. The dialog opens if fewer are
                        // flagged, or if the selected device is already one of them so it can be
                        // edited. For example, with 5 flagged and the selection unflagged, the
                        // error is shown instead.
                        if (Devices.Count(c => c.StoreOnRemoteComputer) < 5 || SelectedDevice.StoreOnRemoteComputer)
                        {
                            var storageSettingsViewModel = new StorageSettingsViewModel(contextManager, SelectedDevice.SerialNr);
                            DialogService.ShowDialog(StringTable.Translate("Storage@Simulator"), storageSettingsViewModel);
                        } else
                        {
                            MessageHandler.ShowErrorMessage(StringTable.Translate("It is not possible to configure more than 5 scanners at the same time with remote storage"), StringTable.Translate("Error")); 
                        }
                    }));
                    break;
                case "deviceOptions":
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>{
                        // The options dialog does not depend on the selected device, only on
                        // developer mode.
                        var dialog = new SimulatedDeviceOptionsViewModel(contextManager.DeveloperMode);
                        DialogService.ShowDialog(StringTable.Translate("Instrument Type@Simulator"), dialog);
                    }));
                    
                    break;
            }
        }
   

        private void OnDevicesDiscovered(Dictionary<SystemInfo, IPEndPoint> discoveredDevices)
        {
            contextManager.DeviceEndPoints = discoveredDevices;
            // The serial is kept because Devices is replaced below, so the selection must be
            // looked up again.
            var selectedDeviceSerial = SelectedDevice != null ? SelectedDevice.SerialNr : null;
            // Keeps devices whose serial has more than 2 characters, or that run on this machine.
            // For example, serial "12" from another machine is dropped. The query is lazy and is
            // evaluated again at each use below.
            var deviceInfos = discoveredDevices.Keys.Where(c => c.SerialNr.Length > 2 || c.MachineName.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase));
            // Drops unconnected items that are no longer discovered with the same serial and
            // instrument type. Connected items stay even if they were not seen.
            var itemsToRemove = deviceList.Where(c => !c.Connected && !deviceInfos.Any(d => d.SerialNr == c.SerialNr && d.InstrumentType == c.InstrumentType)).ToList();
            foreach (var itemToRemove in itemsToRemove)
            {
                deviceList.Remove(itemToRemove);
                contextManager.DisconnectDevice(itemToRemove.SerialNr);
            }
            // Adds only serials not yet listed, so existing items keep their objects. An item
            // whose instrument type changed was removed above and is re-added here.
            foreach (var deviceInfo in deviceInfos.Where(c => deviceList.All(d => d.SerialNr != c.SerialNr)))
            {
                var storageSetting = contextManager.GetStorageSettings(deviceInfo.SerialNr);
                var connected = contextManager.IsDeviceConnected(deviceInfo.SerialNr);
                // Remote storage shows as on only if the stored setting asks for it and the
                // storage server is running.
                var device = new DeviceListItem(deviceInfo, connected) { StoreOnRemoteComputer = storageSetting.StoreOnRemoteComputer && contextManager.StorageServerRunning };
                deviceList.Add(device);
            }
            Devices = new ObservableCollection<DeviceListItem>(deviceList.OrderBy(c => c.SerialNr));
            if (selectedDeviceSerial != null)
            {
                // Becomes null if the previously selected serial is gone.
                SelectedDevice = Devices.FirstOrDefault(c => c.SerialNr == selectedDeviceSerial);
            }
            // Runs while auto-connect is enabled and has not yet succeeded. A false result leaves
            // it to be tried on the next discovery.
            if (!autoConnect && contextManager.GlobalConfiguration.AutoConnect)
            {
                if (deviceList.Count > 0)
                    autoConnect = ConnectAllDevices();
            }
        }

        /// <summary>
        /// Prefers real devices and connects each unconnected one in serial order. Only when none
        /// exist does it connect the first simulator. Returns false only when Devices is empty.
        /// </summary>
        public bool ConnectAllDevices()
        {
            var actualDevices = Devices.Where(c => !c.IsSimulator).ToArray();
            if (actualDevices.Any())
            {
                foreach (var actualDevice in actualDevices.OrderBy(c => c.SerialNr))
                {
                    if (!actualDevice.Connected)
                        contextManager.ConnectDevice(actualDevice.SerialNr);
                }
                return true;
            }
            var simulator = Devices.FirstOrDefault(c => c.IsSimulator);
            if (simulator == null) return false;
            if (!simulator.Connected)
                contextManager.ConnectDevice(simulator.SerialNr);
            return true;
        }

        private void DeviceConnected(object sender, DeviceConnectedEventArgs e)
        {
            // Serials not in the list are ignored.
            var device = Devices.FirstOrDefault(c => c.SerialNr == e.SerialNr);
            if (device != null)
            {
                device.Connected = e.Connect;
            }
        }

        private void StorageSettingChanged(object sender, StorageSettingEventArgs e) {
            var device = Devices.FirstOrDefault(c => c.SerialNr == e.SerialNr);
            if (device != null)
            {
                device.StoreOnRemoteComputer = e.StoreOnRemoteComputer;
            }
        }

        private void OnConfigurationChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-arms auto-connect so the next discovery applies the new setting.
            if(e.PropertyName == "AutoConnect")
                autoConnect = false;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied first so a concurrent unsubscribe cannot null it between the
            // check and the call.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
