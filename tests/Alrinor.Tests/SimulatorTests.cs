using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Alrinor.Scanning;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.P20.Simulation;
using Alrinor.Scanning.Remote;
using Xunit;

namespace Alrinor.Tests
{
    /// <summary>
    /// The simulated scanner as ServiceHostSimulator runs it (-hidewindow -nousb -datapath=DIR): 005's
    /// P20SystemSimulator on 016's P20System, started once for all test classes of the collection "Simulated scanner".
    /// </summary>
    public sealed class SimulatedScannerFixture : IDisposable
    {
        private readonly Thread _runner;

        public SimulatedScannerFixture()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "sim-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            Simulator = NewSimulator(DataPath);
            Simulator.Create();
            _runner = new Thread(Simulator.Run) { IsBackground = true };
            _runner.Start();
            ScanControl = ScanControlFactory.Create("localhost");
            WaitUntil(() => ScanControl.GetSystemInfo() != null, 30);
            // ScanControl.config lies in the machine-wide config folder: a PIN another run left in it is taken off
            ScanControl.SetConfiguration(new ScannerConfiguration(ScanControl.GetConfiguration()) { PinCodeConfiguration = new PinCodeConfiguration() });
            ScanControl.ResetTimeout();
        }

        public string DataPath { get; private set; }

        public P20SystemSimulator Simulator { get; private set; }

        public IScanControl ScanControl { get; private set; }

        /// <summary>A simulator set up as HostProgram sets it up with the settings' defaults (all simulated but the external camera).</summary>
        public static P20SystemSimulator NewSimulator(string dataPath)
        {
            return new P20SystemSimulator(false, false, dataPath)
            {
                SimulateBaseBoard = true,
                SimulateSensorBoard = true,
                SimulateInternalCamera = true,
                SimulateExternalCamera = false,
                SimulateWifi = true,
                SimulateBluetooth = true,
                SimulateUpsideDownDetector = true,
                SimulateWarmupModules = true,
                RemoteApi = true
            };
        }

        public static void WaitUntil(Func<bool> condition, int seconds)
        {
            var watch = Stopwatch.StartNew();
            while (true)
            {
                try
                {
                    if (condition())
                    {
                        return;
                    }
                }
                catch (Exception)
                {
                    if (watch.Elapsed.TotalSeconds > seconds)
                    {
                        throw;
                    }
                }
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "condition not met in time");
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Runs a small range scan straight ahead (2 cm at 10 m; about 8 x 8 points, or <paramref name="deltaAz"/> wide) and
        /// returns its result once the group has finished; <paramref name="whileRunning"/> is called after the start.
        /// </summary>
        public RangeScanResult Scan(double deltaAz = 0.01, Action whileRunning = null)
        {
            var rangeScan = new RangeScan(new HxWindow(new Direction(0, 0), deltaAz, 0.01), FieldOfViewType.Window, default(ResolutionType),
                RangeScanMode.Standard, 10, 0.02, 0.02);
            rangeScan.SetScanModeParameters(null, QualityType.Normal, null, null);
            var group = new ActivityGroup("scan", rangeScan);
            Assert.True(ScanControl.Run(group, new ScanStoreConnection("localhost")));
            if (whileRunning != null)
            {
                whileRunning();
            }
            WaitUntil(() => !State().CheckFlag(ScanControlState.ExecutingActivityGroup), 60);
            return ScanControl.GetResult<RangeScanResult>(rangeScan);
        }

        /// <summary>The scanner's state through a proxy of its own (a restart of the program ends every connection).</summary>
        public static ScanControlState State()
        {
            long timeStamp;
            IScanControl proxy = ScanControlFactory.Create("localhost");
            try
            {
                return proxy.GetState(out timeStamp);
            }
            finally
            {
                ((System.ServiceModel.ICommunicationObject)proxy).Abort();
            }
        }

        /// <summary>The median of the valid ranges of a result's lines, read from the store under DIR.</summary>
        public double MedianRange(RangeScanResult result)
        {
            var ranges = ScanStoreFactory.Create(DataPath).GetLines(result, null, null, false, false)
                .SelectMany(line => line.Range.Where((r, i) => line.Intensity[i] >= 0)).OrderBy(r => r).ToArray();
            Assert.NotEmpty(ranges);
            return ranges[ranges.Length / 2];
        }

        public void Dispose()
        {
            try
            {
                ScanControl.ShutDown();
            }
            catch (Exception)
            {
            }
            _runner.Join(TimeSpan.FromSeconds(30));
            try
            {
                Directory.Delete(DataPath, true);
            }
            catch (IOException)
            {
            }
        }
    }

    [CollectionDefinition("Simulated scanner")]
    public class SimulatedScannerCollection : ICollectionFixture<SimulatedScannerFixture>
    {
    }

    [Collection("Simulated scanner")]
    public class SimulatorTests
    {
        private readonly SimulatedScannerFixture _scanner;

        public SimulatorTests(SimulatedScannerFixture scanner)
        {
            _scanner = scanner;
            _scanner.ScanControl.InitProject("SimulatorTests", "test");
        }

        [Fact]
        public void TheSystemAnswersDiscoveryWithItsSystemInfo()
        {
            SystemInfo info = _scanner.ScanControl.GetSystemInfo();
            IPAddress target = UDPDiscovery.TargetAddress;
            UDPDiscovery.TargetAddress = IPAddress.Loopback;
            try
            {
                SystemInfo found = null;
                SimulatedScannerFixture.WaitUntil(() => (found = UDPDiscovery.GetDevices().Keys.SingleOrDefault(d => d.SerialNr == info.SerialNr)) != null, 10);

                Assert.Equal(info.InstrumentType, found.InstrumentType);
                Assert.Equal(info.MachineName, found.MachineName);
            }
            finally
            {
                UDPDiscovery.TargetAddress = target;
            }
        }

        [Fact]
        public void ScanControlReadsTheStateAndItsEventsReachTheClient()
        {
            long timeStamp;
            Assert.True(_scanner.ScanControl.GetState(out timeStamp).CheckFlag(ScanControlState.SensorReady));

            var events = new ClientEventManager(EventServiceFactory.Create("localhost"));
            events.OpenSession();
            try
            {
                bool executing = false;
                events.SubscribeScanControlStateChanged((sender, e) => executing |= e.State.CheckFlag(ScanControlState.ExecutingActivityGroup));
                _scanner.Scan();
                SimulatedScannerFixture.WaitUntil(() => executing, 10);
            }
            finally
            {
                events.CloseSession();
            }
        }

        [Fact]
        public void ARangeScanEndsWithItsResultAndLinesInTheStore()
        {
            RangeScanResult result = _scanner.Scan();

            Assert.NotNull(result);
            Assert.Equal(ResultState.Success, result.State);
            Assert.True(result.NumAz > 1 && result.NumEl > 1);
            Assert.Equal(result.NumAz, result.NumScannedLines);
            var lines = ScanStoreFactory.Create(_scanner.DataPath).GetLines(result, null, null, false, false).ToList();
            Assert.Equal(result.NumAz, lines.Count);
            Assert.All(lines, line => Assert.Equal(result.NumEl, line.NumElevations));
        }

        [Fact]
        public void PushedWallAndTargetChangeTheNextScanUntilPopped()
        {
            ISimulatorControl simulator = SimulatorControlFactory.CreateTcp("localhost");
            double before = _scanner.MedianRange(_scanner.Scan());

            // a wall 3 m ahead, where the scan looks, and a 6-inch target on it
            IPointKinModule kin = _scanner.Simulator.SystemModuleContainer.Resolve<IPointKinModule>();
            var ahead = kin.LaserAndTiltBackward(new SensorDirection(0, 0), Face.Face1);
            var center = OriVector.FromDirectionAndRange(ahead, Distance.FromMeters(3));
            Assert.True(simulator.PushWall(center, Distance.FromMeters(4), Distance.FromMeters(4)));
            Assert.True(simulator.PushBlackAndWhite6InchTarget(OriVector.FromDirectionAndRange(ahead, Distance.FromMeters(2.9))));
            double onWall = _scanner.MedianRange(_scanner.Scan());

            simulator.PopOneSimPointCloud();
            simulator.PopOneSimPointCloud();
            double after = _scanner.MedianRange(_scanner.Scan());

            Assert.InRange(onWall, 2.5, 3.5);
            Assert.True(Math.Abs(before - onWall) > 1);
            Assert.Equal(before, after, 3);
        }

        /// <summary>
        /// A scan suspended in the middle stops delivering lines and, resumed, ends with every line once (the sensor
        /// control restarts the stream at the first line not delivered and drops the repeats).
        /// </summary>
        [Fact]
        public void ASuspendedScanResumesAndEndsWithEveryLine()
        {
            ISimulatorControl simulator = SimulatorControlFactory.CreateTcp("localhost");
            simulator.RealTime = true;
            try
            {
                RangeScanResult result = _scanner.Scan(0.3, () =>
                {
                    SimulatedScannerFixture.WaitUntil(() => _scanner.ScanControl.GetProgress().TaskProgress > 2, 30);
                    _scanner.ScanControl.Suspend();
                    // the suspension reaches the stream within a few lines: wait until half a second passes without a line
                    SimulatedScannerFixture.WaitUntil(() =>
                    {
                        long progress = _scanner.ScanControl.GetProgress().TaskProgress;
                        Thread.Sleep(500);
                        return progress == _scanner.ScanControl.GetProgress().TaskProgress;
                    }, 30);
                    Assert.True(SimulatedScannerFixture.State().CheckFlag(ScanControlState.ExecutingActivityGroup), "the scan ended instead of pausing");
                    _scanner.ScanControl.Resume();
                    simulator.RealTime = false;
                });

                Assert.Equal(ResultState.Success, result.State);
                Assert.Equal(result.NumAz, result.NumScannedLines);
                var lines = ScanStoreFactory.Create(_scanner.DataPath).GetLines(result, null, null, false, false).ToList();
                Assert.Equal(result.NumAz, lines.Count);
            }
            finally
            {
                simulator.RealTime = false;
            }
        }

        /// <summary>
        /// A scan cancelled in the middle ends as cancelled with the lines so far, in the store too, and the sensor is ready again.
        /// </summary>
        [Fact]
        public void ACancelledScanEndsCancelledAndTheSensorIsReadyAgain()
        {
            ISimulatorControl simulator = SimulatorControlFactory.CreateTcp("localhost");
            simulator.RealTime = true;
            try
            {
                RangeScanResult result = _scanner.Scan(0.3, () =>
                {
                    SimulatedScannerFixture.WaitUntil(() => _scanner.ScanControl.GetProgress().TaskProgress > 2, 30);
                    _scanner.ScanControl.Cancel();
                    simulator.RealTime = false;
                });

                Assert.Equal(ResultState.Cancelled, result.State);
                Assert.InRange(result.NumScannedLines, 1, result.NumAz - 1);
                Assert.Equal(ResultState.Cancelled, ScanStoreFactory.Create(_scanner.DataPath).GetResults(result.ProjectId, result.SetupId)
                    .Single(r => r.Id == result.Id).State);
                SimulatedScannerFixture.WaitUntil(() => SimulatedScannerFixture.State().CheckFlag(ScanControlState.SensorReady)
                    && !SimulatedScannerFixture.State().CheckFlag(ScanControlState.SensorBusy), 10);
            }
            finally
            {
                simulator.RealTime = false;
            }
        }

        /// <summary>The head turns when rotated through the scan control, also after a stop asked while it stood still.</summary>
        [Fact]
        public void TheHeadTurnsWhenRotatedAfterAStopAskedWhileItStoodStill()
        {
            var sensor = _scanner.Simulator.SystemModuleContainer.Resolve<P20SensorSimulator>();
            _scanner.ScanControl.StopRotate();
            double az = sensor.OriAz;
            _scanner.ScanControl.Rotate(0.5, 0);
            try
            {
                SimulatedScannerFixture.WaitUntil(() => Math.Abs(sensor.OriAz - az) > 0.01, 10);
            }
            finally
            {
                _scanner.ScanControl.StopRotate();
            }
        }

        [Fact]
        public void ALicenceKeySetThroughScanControlIsRefused()
        {
            Assert.ThrowsAny<Exception>(() => _scanner.ScanControl.SetLicenseKey("LICENSE-KEY-P20-1"));

            Assert.False(_scanner.ScanControl.ValidateLicenseKey("LICENSE-KEY-P20-1"));
            Features features = _scanner.ScanControl.GetFeatures();
            Assert.False(features.IsCompensationSupported || features.IsMaxRangeSupported || features.IsFullSpeedSupported
                || features.ResectionSetupMethodSupported || features.SetAzimuthSetMethodSupported
                || features.IsCheckAndAdjustSupported || features.IsApiEnabledSupported || features.IsExtCameraSupported);
        }
    }
}

namespace Alrinor.Tests
{
    public class ServiceHostSimulatorProgramTests
    {
        /// <summary>
        /// The program as the README starts it: it answers discovery, a restart requested through the scan control starts
        /// a new system in the same process, a small scan started while other clients poll the state every 100 ms (as the
        /// scanner API's state loop does) is over within seconds, and ShutDown ends the program.
        /// </summary>
        [Fact]
        public void TheProgramAnswersDiscoveryRestartsScansWhilePolledAndEndsOnShutDown()
        {
            RunProgram((program, dataPath) =>
            {
                ScanWhilePolled();

                ScanControlFactory.Create("localhost").Restart();
                SimulatedScannerFixture.WaitUntil(() => UDPDiscovery.GetDevices().Count == 0, 30);
                SimulatedScannerFixture.WaitUntil(() => UDPDiscovery.GetDevices().Count > 0, 60);
                Assert.False(program.HasExited);

                SimulatedScannerFixture.WaitUntil(() => SimulatedScannerFixture.State().CheckFlag(ScanControlState.SensorReady), 30);
                ScanWhilePolled();
                ScanControlFactory.Create("localhost").ShutDown();
                Assert.True(program.WaitForExit(30000));
            });
        }

        /// <summary>
        /// In the program as the README starts it, a wake-up session set 5 s ahead begins within 10 s of its start time and
        /// stores its scan in its monitoring project, while 32 other client sessions are open and one client polls the
        /// state every 100 ms.
        /// </summary>
        [Fact]
        public void AWakeUpSessionBeginsWhileManyClientSessionsAreOpenAndOnePolls()
        {
            RunProgram((program, dataPath) =>
            {
                List<IScanControl> sessions = Enumerable.Range(0, 33).Select(i => ScanControlFactory.Create("localhost")).ToList();
                IScanControl client = sessions[0];
                long timeStamp;
                sessions.ForEach(session => session.GetState(out timeStamp));
                Action stopPolling = StartPolling();
                try
                {
                    client.SetWakeUpSessionConfiguration(ServiceJobTests.OneWakeUp("Program Wake Up", DateTime.Now.AddSeconds(5)));

                    SimulatedScannerFixture.WaitUntil(() => client.GetWakeUpSessionConfiguration().WakeUpActive == WakeUpSwitch.Off, 15);
                    SimulatedScannerFixture.WaitUntil(() => !client.GetState(out timeStamp).CheckFlag(ScanControlState.ExecutingActivityGroup), 10);
                    RangeScanResult result = client.GetLastResults().Values.OfType<RangeScanResult>().Single();
                    Assert.Equal(ResultState.Success, result.State);
                    Assert.Equal("Program Wake Up", ScanStoreFactory.Create(dataPath).GetProjectInfo(result.ProjectId).Name);
                }
                finally
                {
                    stopPolling();
                    sessions.ForEach(session => ((System.ServiceModel.ICommunicationObject)session).Abort());
                }
            });
        }

        /// <summary>
        /// Starts ServiceHostSimulator.exe with the README's command on a new data folder, waits until it answers discovery
        /// and its sensor is ready, runs <paramref name="job"/> with the process and the folder, and ends the program.
        /// </summary>
        private static void RunProgram(Action<Process, string> job)
        {
            string exe = FindProgram();
            string dataPath = Path.Combine(Path.GetTempPath(), "simexe-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataPath);
            var start = new ProcessStartInfo("mono", string.Format("\"{0}\" -hidewindow -nousb -datapath={1}", exe, dataPath))
            {
                UseShellExecute = false,
                WorkingDirectory = Path.GetDirectoryName(exe)
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            IPAddress target = UDPDiscovery.TargetAddress;
            UDPDiscovery.TargetAddress = IPAddress.Loopback;
            using (Process program = Process.Start(start))
            {
                try
                {
                    SimulatedScannerFixture.WaitUntil(() => UDPDiscovery.GetDevices().Count > 0, 60);
                    SimulatedScannerFixture.WaitUntil(() => SimulatedScannerFixture.State().CheckFlag(ScanControlState.SensorReady), 30);
                    job(program, dataPath);
                }
                finally
                {
                    UDPDiscovery.TargetAddress = target;
                    if (!program.HasExited)
                    {
                        program.Kill();
                    }
                    program.WaitForExit();
                    Directory.Delete(dataPath, true);
                }
            }
        }

        /// <summary>
        /// A small range scan started and its end awaited through one client, polling every 100 ms, while another client
        /// polls too; the program's thread pool is its own here, as on the scanner.
        /// </summary>
        private static void ScanWhilePolled()
        {
            IScanControl client = ScanControlFactory.Create("localhost");
            Action stopPolling = StartPolling();
            try
            {
                client.InitProject("ProgramTest", "test");
                var rangeScan = new RangeScan(new HxWindow(new Direction(0, 0), 0.01, 0.01), FieldOfViewType.Window, default(ResolutionType),
                    RangeScanMode.Standard, 10, 0.02, 0.02);
                rangeScan.SetScanModeParameters(null, QualityType.Normal, null, null);
                Assert.True(client.Run(new ActivityGroup("scan", rangeScan), new ScanStoreConnection("localhost")));
                var watch = Stopwatch.StartNew();
                long timeStamp;
                while (client.GetState(out timeStamp).CheckFlag(ScanControlState.ExecutingActivityGroup))
                {
                    Assert.True(watch.Elapsed.TotalSeconds < 5, "the scan had not ended 5 s after its start");
                    Thread.Sleep(100);
                }
                Assert.Equal(ResultState.Success, client.GetResult<RangeScanResult>(rangeScan).State);
            }
            finally
            {
                stopPolling();
                ((System.ServiceModel.ICommunicationObject)client).Abort();
            }
        }

        /// <summary>
        /// Starts a client that polls the state every 100 ms, as the scanner API's state loop does; the action returned stops it.
        /// </summary>
        private static Action StartPolling()
        {
            IScanControl poller = ScanControlFactory.Create("localhost");
            bool polling = true;
            var pollThread = new Thread(() =>
            {
                long pollTimeStamp;
                while (Volatile.Read(ref polling))
                {
                    try
                    {
                        poller.GetState(out pollTimeStamp);
                    }
                    catch (Exception)
                    {
                        return; // the test's own assertions tell what went wrong
                    }
                    Thread.Sleep(100);
                }
            });
            pollThread.Start();
            return () =>
            {
                Volatile.Write(ref polling, false);
                pollThread.Join();
                ((System.ServiceModel.ICommunicationObject)poller).Abort();
            };
        }

        private static string FindProgram()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string exe = Path.Combine(dir.FullName, "projects", "ServiceHostSimulator", "bin", "Release", "net48", "ServiceHostSimulator.exe");
                if (File.Exists(exe))
                {
                    return exe;
                }
            }
            throw new FileNotFoundException("ServiceHostSimulator.exe");
        }
    }
}
