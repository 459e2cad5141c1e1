using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text;
using System.Threading;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Remote;
using Alrinor.Scanning.View.Managers;
using Alrinor.Scanning.View.Model;
using Alrinor.Scanning.View.ViewModels;
using Xunit;

namespace Alrinor.Tests
{
    /// <summary>
    /// PxxSimulator's jobs that touch no WPF type. StorageService.exe and TraceListener.exe lie beside
    /// the tests, as beside the program. The storage server's tray icon needs an X display (Xvfb).
    /// </summary>
    public class PxxSimulatorTests
    {
        private static bool WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 200 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            return condition();
        }

        private static bool Answers(int port)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// The context manager starts the storage server; a scanner's remote-storage settings are saved
        /// from the storage dialog and take its port; the server is stopped through the storage service.
        /// </summary>
        [Fact]
        public void StorageSettingsSavedAndStorageServerStartedAndStopped()
        {
            const string serialNr = "PxxSimulatorTests";
            var contextManager = new ContextManager();
            try
            {
                Assert.True(WaitFor(() => contextManager.StorageServerRunning && contextManager.GetAvailablePorts().Any()));
                StorageSettingEventArgs changed = null;
                contextManager.StorageSettingChanged += (sender, e) => changed = e;

                var dialog = new StorageSettingsViewModel(contextManager, serialNr);
                var available = contextManager.GetAvailablePorts();
                Assert.NotEmpty(available);
                Assert.Equal(available, dialog.AvailablePorts);
                dialog.StoreOnRemoteComputer = true;
                dialog.ScanStorePort = available.Last();
                dialog.DataPath = Path.Combine(Path.GetTempPath(), "pxx-" + Guid.NewGuid().ToString("N"));
                dialog.OnOk();

                var saved = contextManager.GetStorageSettings(serialNr);
                Assert.True(saved.StoreOnRemoteComputer);
                Assert.Equal(available.Last(), saved.ScanStorePort);
                Assert.Equal(dialog.DataPath, saved.DataPath);
                Assert.Equal(serialNr, changed.SerialNr);
                Assert.True(changed.StoreOnRemoteComputer);
                Assert.Equal(available.Take(available.Count - 1), contextManager.GetAvailablePorts());

                contextManager.StorageManager.Stop();
                Assert.True(WaitFor(() => contextManager.StorageManager.State == AppState.Stopped));
                Assert.False(contextManager.StorageServerRunning);
                Assert.False(Answers(10100));
            }
            finally
            {
                // the settings file is the machine's: the scanner's port is given back
                contextManager.SetStorageSetting(serialNr, new StorageSetting());
                if (contextManager.StorageServerRunning)
                {
                    contextManager.StorageManager.Stop();
                    WaitFor(() => !contextManager.StorageServerRunning);
                }
                contextManager.StorageManager.Dispose();
            }
        }

        /// <summary>
        /// At the program's start the trace listener is (re)started with the option of its dialog: without
        /// its console it logs into the log folder; at the program's end it is stopped.
        /// </summary>
        [Fact]
        public void TraceListenerOptionStartsTraceListener()
        {
            var dialog = new TraceListenerSettingsViewModel { ShowConsole = false };
            dialog.OnOk();
            var logFolder = Path.Combine(Path.GetTempPath(), "pxx-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(logFolder);
            var log = Path.Combine(logFolder, "Simulator_" + DateTime.Today.ToString("yyyyMMdd") + ".log");

            SimulatorUtils.RestartTraceListener(logFolder);
            try
            {
                var trace = Encoding.UTF8.GetBytes("12:00:01.5,42,Simulator,I,simulator started");
                using (var udp = new UdpClient())
                {
                    Assert.True(WaitFor(() =>
                    {
                        udp.Send(trace, trace.Length, "127.0.0.1", 15050);
                        if (!File.Exists(log)) return false;
                        using (var stream = File.Open(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            return new StreamReader(stream).ReadToEnd().Contains("simulator started");
                        }
                    }));
                }
            }
            finally
            {
                SimulatorUtils.StopTraceListener();
            }
            using (var port = new UdpClient(15050))
            {
                // the listener's port is free again
            }
        }

        /// <summary>
        /// "Simulate scanner" starts ServiceHostSimulator.exe beside the program; the instrument chosen in the device
        /// options dialog is pushed to it as its licence profile's key. The placeholder key unlocks nothing: the scanner
        /// refuses it, the dialog's change ends there and the scanner is not restarted.
        /// </summary>
        [Fact]
        public void LicenceProfilePushedToTheSimulatedScannerIsRefused()
        {
            // the state of a start once the program has run: Simulator.config saved with "Simulate scanner" on, and a saved
            // licence profile that is not the simulator's
            var configFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "Alrinor.Scanning", "Config", "Simulator.config");
            Directory.CreateDirectory(Path.GetDirectoryName(configFile));
            using (var stream = File.Create(configFile))
            {
                new DataContractSerializer(typeof(SimulatorConfiguration)).WriteObject(stream, new SimulatorConfiguration { SimulateScanner = true });
            }
            new SimulatedDeviceOptionsViewModel(false) { LicenceProfile = "P20 #1" }.OnOk();
            IPAddress target = UDPDiscovery.TargetAddress;
            UDPDiscovery.TargetAddress = IPAddress.Loopback;
            var contextManager = new ContextManager();
            string profile = null;
            try
            {
                contextManager.Init(); // as MainViewModel does: it starts the simulated scanner
                Dictionary<SystemInfo, IPEndPoint> devices = null;
                SimulatedScannerFixture.WaitUntil(() => (devices = UDPDiscovery.GetDevices()).Keys.Any(d => d.SerialNr.Length < 2), 90);
                contextManager.DeviceEndPoints = devices;
                Assert.NotNull(contextManager.SimulatorInfo);

                var dialog = new SimulatedDeviceOptionsViewModel(false);
                profile = dialog.LicenceProfile; // the simulator's own, taken from its system info
                dialog.LicenceProfile = dialog.LicenceProfiles.First(p => p != profile);
                Assert.Throws<FaultException>(() => dialog.OnOk());

                IScanControl scanControl = ScanControlFactory.Create("localhost");
                Assert.Equal(contextManager.SimulatorInfo.SerialNr, scanControl.GetSystemInfo().SerialNr);
                Features features = scanControl.GetFeatures();
                Assert.False(features.IsMaxRangeSupported || features.IsFullSpeedSupported || features.IsCheckAndAdjustSupported);
            }
            finally
            {
                if (profile != null)
                {
                    // the simulator's own profile back in the process's settings (later context managers compare with it);
                    // it has no key, so its push ends before the scanner is asked
                    try
                    {
                        new SimulatedDeviceOptionsViewModel(false) { LicenceProfile = profile }.OnOk();
                    }
                    catch (KeyNotFoundException)
                    {
                    }
                }
                contextManager.GlobalConfiguration.SimulateScanner = false; // shuts the simulated scanner down
                WaitFor(() => !Answers(10000) && !Answers(10002));
                UDPDiscovery.TargetAddress = target;
                contextManager.StorageManager.Stop();
                WaitFor(() => contextManager.StorageManager.State == AppState.Stopped);
                contextManager.Dispose();
            }
        }
    }

    /// <summary>
    /// PxxSimulator's device jobs against the shared simulated scanner. The device list's own view model runs its
    /// discovery on a WPF DispatcherTimer; its tick's call (UDPDiscovery.GetDevices) hands the devices to the
    /// context manager, as here.
    /// </summary>
    [Collection("Simulated scanner")]
    public class PxxSimulatorDeviceTests
    {
        private readonly SimulatedScannerFixture _scanner;

        public PxxSimulatorDeviceTests(SimulatedScannerFixture scanner)
        {
            _scanner = scanner;
        }

        /// <summary>
        /// The discovered simulator becomes the context manager's simulated scanner and, connected, gets a tab's
        /// context whose environment reads the scanner's system info and state.
        /// </summary>
        [Fact]
        public void DiscoveredSimulatorIsConnectedIntoItsContext()
        {
            SystemInfo info = _scanner.ScanControl.GetSystemInfo();
            IPAddress target = UDPDiscovery.TargetAddress;
            UDPDiscovery.TargetAddress = IPAddress.Loopback;
            var contextManager = new ContextManager();
            SimulatorContext context = null;
            try
            {
                StringTable.Init(contextManager.LanguageFolder); // as the program's App does
                SimulatedScannerFixture.WaitUntil(() => contextManager.StorageServerRunning, 20);
                Dictionary<SystemInfo, IPEndPoint> devices = null; // what DeviceManagerViewModel's timer asks for each tick
                SimulatedScannerFixture.WaitUntil(() => (devices = UDPDiscovery.GetDevices()).Keys.Any(d => d.SerialNr == info.SerialNr), 10);
                contextManager.DeviceEndPoints = devices;
                Assert.Equal(info.SerialNr, contextManager.SimulatorInfo.SerialNr);

                contextManager.DeviceConnected += (sender, e) => context = (SimulatorContext)e.Context;
                contextManager.ConnectDevice(info.SerialNr);
                Assert.True(contextManager.IsDeviceConnected(info.SerialNr));
                Assert.NotNull(context);

                // the tab's frame connects its environment to the scanner's address
                Assert.True(context.Environment.Connect(context.Environment.FixedScannerAddress));
                Assert.Equal(info.SerialNr, context.Environment.SystemInfo.SerialNr);
                Assert.NotEqual(ScanControlState.OFF, context.Environment.ScannerState);

                contextManager.DisconnectDevice(info.SerialNr);
                Assert.False(contextManager.IsDeviceConnected(info.SerialNr));
            }
            finally
            {
                UDPDiscovery.TargetAddress = target;
                if (context != null)
                {
                    context.Environment.Disconnect();
                }
                contextManager.StorageManager.Stop();
                SimulatedScannerFixture.WaitUntil(() => contextManager.StorageManager.State == AppState.Stopped, 20);
                contextManager.StorageManager.Dispose();
                // the program has one context manager; this one took the user settings' handler when it was handed the
                // simulator and lets it go again, so that it pushes no later test's licence profile
                var settings = (INotifyPropertyChanged)typeof(ContextManager).Assembly
                    .GetType("Alrinor.Scanning.View.Properties.Settings").GetProperty("Default").GetValue(null);
                settings.PropertyChanged -= (PropertyChangedEventHandler)Delegate.CreateDelegate(
                    typeof(PropertyChangedEventHandler), contextManager, "OnPropertyChanged");
            }
        }
    }
}
