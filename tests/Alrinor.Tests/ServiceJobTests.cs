/*
 * Runs the scanner's service jobs against the shared simulated scanner fixture: a scheduled
 * wake-up scan, GPS fixes over UDP with Wi-Fi switched on and off, the TCP GPS server,
 * configuration round trips, log and lookup-table file listings, the PIN lock timeout, and two
 * client libraries connecting through discovery. Each test reads state from the fixture's scan
 * control, changes it, polls with WaitUntil until the scanner reaches the expected state, and then
 * restores what it changed. The constructor points UDP discovery at the loopback address and
 * Dispose puts the previous address back, so discovery only finds the local simulator.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading;
using Alrinor.Scanning;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.GeoAssembly;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.P20;
using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
using Alrinor.Scanning.Remote;
using Alrinor.Scanning.ScanControl;
using Alrinor.Scanning.ScannerAPI.Control;
using Alrinor.Scanning.ScannerAPI.Data;
using Xunit;

namespace Alrinor.Tests
{
    /// <summary>
    /// The scanner's service jobs (wake-up, GPS, configuration, files, PIN lock) and the client libraries (015's
    /// ScannerAPI, 006's GeoAssembly) on the simulated scanner; discovery stays on this machine.
    /// </summary>
    [Collection("Simulated scanner")]
    public class ServiceJobTests : IDisposable
    {
        private readonly SimulatedScannerFixture _scanner;
        /// <summary>
        /// Field initialisers run before the constructor body, so this keeps the static address as
        /// it was before the constructor overwrites it; Dispose writes it back because the static
        /// setting is shared with every other test.
        /// </summary>
        private readonly IPAddress _discoveryTarget = UDPDiscovery.TargetAddress;

        public ServiceJobTests(SimulatedScannerFixture scanner)
        {
            _scanner = scanner;
            // Each test instance gets a project of its own, so results from one test are not read
            // by another.
            _scanner.ScanControl.InitProject("ServiceJobTests", "test");
            UDPDiscovery.TargetAddress = IPAddress.Loopback;
        }

        public void Dispose()
        {
            UDPDiscovery.TargetAddress = _discoveryTarget;
        }

        [Fact]
        public void AWakeUpSessionScansIntoItsMonitoringProject()
        {
            var begun = new ManualResetEventSlim();
            EventHandler<WakeUpEventArgs> onWakeUp = (sender, e) => begun.Set();
            WakeUpManager.WakeUp += onWakeUp;
            // The handler is attached before the configuration is set, so the wake-up cannot start
            // and raise its event unseen.
            _scanner.ScanControl.SetWakeUpSessionConfiguration(OneWakeUp("Wake Up Test", DateTime.Now.AddSeconds(1)));
            // it begins while every thread-pool worker is busy, as when many client sessions hold them
            var release = new ManualResetEventSlim();
            for (int i = 0; i < 200; i++)
            {
                // These 200 work items block on one event, which keeps pool threads busy, so the
                // wake-up has to start without depending on a free worker.
                ThreadPool.QueueUserWorkItem(_ => release.Wait());
            }
            // The start is one second from now and the wait lasts 10 s, so a timeout means the
            // session had not begun 9 s after its start time, as the assertion message says.
            bool began = begun.Wait(TimeSpan.FromSeconds(10));
            // The workers are released and the handler is removed before the assertion, so a
            // failure does not leave the pool blocked or the handler attached for later tests.
            release.Set();
            WakeUpManager.WakeUp -= onWakeUp;
            Assert.True(began, "the wake-up had not begun 9 s after its start time");

            // Waiting for both conditions means the activity group has ended and the one-repeat
            // session has switched itself off, so its result is final.
            SimulatedScannerFixture.WaitUntil(() => !SimulatedScannerFixture.State().CheckFlag(ScanControlState.ExecutingActivityGroup)
                && _scanner.ScanControl.GetWakeUpSessionConfiguration().WakeUpActive == WakeUpSwitch.Off, 60);
            // Single() requires exactly one range scan among the last results, which fails if the
            // session scanned more than once.
            RangeScanResult result = _scanner.ScanControl.GetLastResults().Values.OfType<RangeScanResult>().Single();
            Assert.Equal(ResultState.Success, result.State);
            // The result's project is looked up in the store, so this checks that the scan went
            // into the monitoring project named in the configuration.
            Assert.Equal("Wake Up Test", ScanStoreFactory.Create(_scanner.DataPath).GetProjectInfo(result.ProjectId).Name);
        }

        /// <summary>A wake-up session that scans a small window straight ahead once, at <paramref name="start"/>.</summary>
        internal static WakeUpSessionConfiguration OneWakeUp(string monitoringProject, DateTime start)
        {
            // The window is 0.01 by 0.01 straight ahead with a resolution of 0.02, which keeps the
            // scan small and quick.
            var scanParameter = new ScanParameter();
            scanParameter.SetCustomWindow(new HxWindow(new Direction(0, 0), 0.01, 0.01));
            scanParameter.StandardScanSetting.HorizontalResolution = 0.02;
            scanParameter.StandardScanSetting.VerticalResolution = 0.02;
            // StartDate and StartTime split the given DateTime into its date and its time of day.
            return new WakeUpSessionConfiguration
            {
                WakeUpActive = WakeUpSwitch.WAITING,
                StorageServerConnection = new ScanStoreConnection("local"),
                MonitoringProject = monitoringProject,
                StationId = "1",
                StartDate = start.Date,
                StartTime = start.TimeOfDay,
                IntervalTime = TimeSpan.FromHours(1),
                NoOfRepeats = 1,
                ScanParameter = scanParameter
            };
        }

        [Fact]
        public void AGpsFixSentToTheUdpServerBecomesTheScannersLastPosition()
        {
            const string fix = "$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47";
            // The whole Wi-Fi configuration is read so that only the switch changes, and the
            // earlier switch value is written back at the end.
            WifiConfiguration wifi = _scanner.ScanControl.GetWifiConfiguration();
            WifiSwitch before = wifi.WifiSwitch;
            wifi.WifiSwitch = WifiSwitch.WifiOn;
            _scanner.ScanControl.SetWifiConfiguration(wifi);
            using (var client = new UdpClient())
            {
                byte[] message = Encoding.ASCII.GetBytes(fix);
                // The fix is sent again on every poll because UDP datagrams can be lost, and the
                // server may not be listening yet just after the switch changes.
                SimulatedScannerFixture.WaitUntil(() =>
                {
                    client.Send(message, message.Length, new IPEndPoint(IPAddress.Loopback, 51779));
                    GpsPosition position = _scanner.ScanControl.GetLastGpsPosition();
                    // The message must match this exact string, so a position that an earlier test
                    // left behind does not satisfy the check.
                    return position != null && position.Message == fix;
                }, 10);
            }
            wifi.WifiSwitch = before;
            _scanner.ScanControl.SetWifiConfiguration(wifi);
        }

        /// <summary>The UDP server listens again when the Wi-Fi comes back after it was switched off.</summary>
        [Fact]
        public void AGpsFixIsReceivedAgainAfterTheWifiWasSwitchedOffAndOn()
        {
            // This string differs from the fix in the other GPS test, so a last position left by
            // that test cannot pass the wait.
            const string fix = "$GPGGA,123520,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*46";
            WifiConfiguration wifi = _scanner.ScanControl.GetWifiConfiguration();
            WifiSwitch before = wifi.WifiSwitch;
            // The switch goes on, then off, then on, so the listener must start again after it was
            // stopped.
            foreach (WifiSwitch state in new[] { WifiSwitch.WifiOn, WifiSwitch.WifiOff, WifiSwitch.WifiOn })
            {
                wifi.WifiSwitch = state;
                _scanner.ScanControl.SetWifiConfiguration(wifi);
            }
            using (var client = new UdpClient())
            {
                byte[] message = Encoding.ASCII.GetBytes(fix);
                SimulatedScannerFixture.WaitUntil(() =>
                {
                    client.Send(message, message.Length, new IPEndPoint(IPAddress.Loopback, 51779));
                    GpsPosition position = _scanner.ScanControl.GetLastGpsPosition();
                    return position != null && position.Message == fix;
                }, 10);
            }
            wifi.WifiSwitch = before;
            _scanner.ScanControl.SetWifiConfiguration(wifi);
        }

        /// <summary>The TCP GPS server is not shown active when its listener cannot start (its address, the scanner's
        /// access point, is not on this machine).</summary>
        [Fact]
        public void TheTcpGpsServerIsNotActiveWhenItsListenerCannotStart()
        {
            // The using block disposes the server when the wait ends, whether or not the wait
            // succeeds.
            using (var server = new TcpGpsServer(new WifiManager(null)))
            {
                server.Activate();
                // The server may show itself as activated for a moment, so the test polls until
                // the flag becomes false instead of checking once.
                SimulatedScannerFixture.WaitUntil(() => !server.IsActivated, 10);
            }
        }

        [Fact]
        public void TheConfigurationWrittenIsReadBack()
        {
            ScannerConfiguration before = _scanner.ScanControl.GetConfiguration();
            // The copy changes two fields: the plummet switch is flipped, so the written value
            // always differs from the stored one, and the intensity is set to 3.
            var changed = new ScannerConfiguration(before) { LaserPlummetOn = !before.LaserPlummetOn, LaserPlummetIntensity = 3 };
            _scanner.ScanControl.SetConfiguration(changed);
            try
            {
                ScannerConfiguration read = _scanner.ScanControl.GetConfiguration();
                Assert.Equal(changed.LaserPlummetOn, read.LaserPlummetOn);
                Assert.Equal(3, read.LaserPlummetIntensity);
            }
            finally
            {
                // The original configuration is restored in finally, so the changed plummet
                // settings do not reach other tests even when an assertion fails.
                _scanner.ScanControl.SetConfiguration(before);
            }
        }

        [Fact]
        public void LogAndLookupTableFilesAreListed()
        {
            string log = Path.Combine(ScannerEnvironment.Instance.LogFolder, "ServiceJobTests.log");
            string table = Path.Combine(ScannerEnvironment.Instance.LookupTablesFolder, "PiCiLookupTable_ServiceJobTests.bin");
            Directory.CreateDirectory(ScannerEnvironment.Instance.LogFolder);
            // "log" is written as three ASCII characters with no byte-order mark, which gives the
            // file size of 3 checked below; the table is 7 zero bytes.
            File.WriteAllText(log, "log");
            File.WriteAllBytes(table, new byte[7]);
            try
            {
                // Other files may already be in these folders, so the test checks that each
                // listing contains the file it created, by name and size.
                Assert.Contains(_scanner.ScanControl.GetLogFileInfos(), f => f.FileName == "ServiceJobTests.log" && f.FileSize == 3);
                Assert.Contains(_scanner.ScanControl.GetLookupTableFileInfos(), f => f.FileName == "PiCiLookupTable_ServiceJobTests.bin" && f.FileSize == 7);
            }
            finally
            {
                File.Delete(log);
                File.Delete(table);
            }
        }

        /// <summary>The PIN lock's timeout is in minutes: the shortest, one minute, locks the idle scanner.</summary>
        [Fact]
        public void AnActivePinLocksTheIdleScannerAfterItsTimeout()
        {
            ScannerConfiguration before = _scanner.ScanControl.GetConfiguration();
            var locking = new ScannerConfiguration(before)
            {
                PinCodeConfiguration = new PinCodeConfiguration { Active = true, PinCode = "1234", Timeout = 1 }
            };
            _scanner.ScanControl.SetConfiguration(locking);
            try
            {
                // Just after the PIN is switched on the scanner must still be unlocked, so the
                // lock comes from the idle timeout and not from the configuration change itself.
                Assert.False(_scanner.ScanControl.IsPinLocked());
                SimulatedScannerFixture.State();
                SimulatedScannerFixture.WaitUntil(() => _scanner.ScanControl.IsPinLocked(), 75);
            }
            finally
            {
                _scanner.ScanControl.SetConfiguration(before);
                // Restoring the configuration alone is not assumed to clear the lock; ResetTimeout
                // follows, and the assertion after finally checks that the scanner is unlocked
                // again.
                _scanner.ScanControl.ResetTimeout();
            }
            Assert.False(_scanner.ScanControl.IsPinLocked());
        }

        [Fact]
        public void GeoAssemblyFindsTheScannerAndReadsItsStatus()
        {
            var geoAssembly = new GeoAssembly();
            ScannerInfo scanner = null;
            // The assignment inside the lambda keeps the scanner that was found; polling covers
            // discovery answers that arrive late. The serial "1" is compared as it stands.
            SimulatedScannerFixture.WaitUntil(() => (scanner = geoAssembly.GetScanners().SingleOrDefault(s => s.SerialNumber == "1")) != null, 10);
            geoAssembly.Connect(scanner);
            try
            {

            Alrinor.Scanning.GeoAssembly.Status status;
            double progress;
            // GetStatus returns both values through out parameters; only the status is checked,
            // and the progress value is ignored.
            geoAssembly.GetStatus(out status, out progress);
            Assert.Equal(Alrinor.Scanning.GeoAssembly.Status.Ready, status);
            // The client must report the same instrument type as the scan control's system info,
            // compared as strings.
            Assert.Equal(_scanner.ScanControl.GetSystemInfo().InstrumentType.ToString(), geoAssembly.GeoAssemblyControl.GetInstrumentType());
            }
            finally
            {
                ((ICommunicationObject)geoAssembly.ScanControl).Abort();
                ((ICommunicationObject)geoAssembly.ScanStore).Abort();
                ((ICommunicationObject)geoAssembly.AssemblyControl).Abort();
            }
        }

        [Fact]
        public void ScannerApiConnectsBySerialScansAndReadsTheResult()
        {
            // The derived class adds only Close, which releases the proxies without shutting the
            // scanner down.
            var scanner = new ClosableScannerControl();
            // right after the fixture's start the discovery answer may come after the one second that Connect listens
            SimulatedScannerFixture.WaitUntil(() => scanner.Connect("1"), 10);
            try
            {
            scanner.InitProject("ScannerApi");
            scanner.StartScan(0, 0, 0.01, 0.01, Alrinor.Scanning.ScannerAPI.Data.ScanMode.Speed, ScanResolution.Res25mmAt10m, ScanSensitivity.Normal);
            // Each scan is waited out before the next one starts, because a second group cannot
            // run while the first is still executing.
            SimulatedScannerFixture.WaitUntil(() => !SimulatedScannerFixture.State().CheckFlag(ScanControlState.ExecutingActivityGroup), 60);
            Assert.Equal(ScanResolution.Res25mmAt10m, scanner.GetLastScanResult().Resolution);
            // The second scan uses a different resolution than the first, so the later assertion
            // shows that the last result really comes from this scan.
            scanner.StartScan(0, 0, 0.01, 0.01, Alrinor.Scanning.ScannerAPI.Data.ScanMode.Speed, ScanResolution.Res50mmAt10m, ScanSensitivity.Normal);
            SimulatedScannerFixture.WaitUntil(() => !SimulatedScannerFixture.State().CheckFlag(ScanControlState.ExecutingActivityGroup), 60);

            IScanResult result = scanner.GetLastScanResult();
            Assert.Equal(ScanResolution.Res50mmAt10m, result.Resolution);
            // A complete scan has as many scanned lines as azimuth steps, and GetScanData must
            // return one line for each of them.
            Assert.Equal(result.NumAz, result.NumScannedLines);
            var lines = scanner.ScannerData.GetScanData(result.ProjectId, result.ScanWorldId, result.Id,
                new AdvancedConfiguration(false, false, MixedPixelFilter.Low), null).ToList();
            Assert.Equal(result.NumAz, lines.Count);
            // Only ranges above zero count towards the mean, which must fall between 9 and 11.
            Assert.InRange(lines[0].Range.Where(r => r > 0).Average(), 9, 11);
            }
            finally
            {
                scanner.Close();
            }
        }

        /// <summary>ScannerControl.ShutDown shuts the scanner down; this only lets its proxies go.</summary>
        private class ClosableScannerControl : ScannerControl
        {
            /// <summary>
            /// Abort drops the WCF channels at once instead of closing them gracefully; both
            /// proxies are aborted.
            /// </summary>
            public void Close()
            {
                ((ICommunicationObject)ScanControl).Abort();
                ((ICommunicationObject)ScanStore).Abort();
            }
        }
    }
}
