/*
 * Loads the scan-control proxy shared through the simulated-scanner fixture. Three tasks poll one
 * proxy while the fixture runs a scan. Three window scans are sent to a store connection while the
 * same proxy is polled for state and progress. Twelve fresh proxies are created and called at
 * once. Replies are checked for content as well as arrival, so an answer that crossed to another
 * concurrent caller counts as a failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Alrinor.Scanning;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Xunit;

namespace Alrinor.Tests
{
    /// <summary>
    /// Clients keep one scan-control proxy and call it again and again, from several threads, while a scan runs, and
    /// several clients are connected at once.
    /// </summary>
    [Collection("Simulated scanner")]
    public class NetTcpProxyTests
    {
        private readonly SimulatedScannerFixture _scanner;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts by initialising a
        /// project on the one shared scanner.
        /// </summary>
        public NetTcpProxyTests(SimulatedScannerFixture scanner)
        {
            _scanner = scanner;
            _scanner.ScanControl.InitProject("NetTcpProxyTests", "test");
        }

        [Fact]
        public void OneProxyCalledFromSeveralThreadsWhileAScanRunsGetsItsOwnReplies()
        {
            IScanControl proxy = _scanner.ScanControl;
            string serialNr = proxy.GetSystemInfo().SerialNr;
            var failures = new List<string>();
            bool scanned = false;
            var pollers = Enumerable.Range(0, 3).Select(t => Task.Run(() =>
            {
                // Each poller makes at least 15 calls and keeps going until the scan has ended, so
                // polling overlaps the whole scan. Volatile.Read makes the main thread's write
                // visible to the pool threads.
                for (int i = 0; i < 15 || !Volatile.Read(ref scanned); i++)
                {
                    try
                    {
                        long timeStamp;
                        // Choosing by i + t mixes both kinds of call across the threads. Any of
                        // these counts as a reply meant for another call: a serial number other
                        // than the one read before polling, a state without SensorConnected, a
                        // zero time stamp, or a null progress.
                        if ((i + t) % 2 == 0 ? proxy.GetSystemInfo().SerialNr != serialNr
                            : !proxy.GetState(out timeStamp).CheckFlag(ScanControlState.SensorConnected) || timeStamp == 0 || proxy.GetProgress() == null)
                        {
                            // The list is shared by the three tasks, so each add happens under its
                            // lock.
                            lock (failures) failures.Add("wrong answer");
                        }
                    }
                    catch (Exception e)
                    {
                        lock (failures) failures.Add(e.Message);
                    }
                }
            })).ToArray();

            // The scan runs on the test thread while the pollers call the same proxy.
            RangeScanResult result = _scanner.Scan();
            Volatile.Write(ref scanned, true);

            // The 60-second bound turns a call that never returns into a failed assertion instead
            // of a hung test.
            Assert.True(Task.WaitAll(pollers, TimeSpan.FromSeconds(60)), "a call got no reply");
            Assert.Empty(failures);
            Assert.Equal(ResultState.Success, result.State);
        }

        /// <summary>
        /// Scans into the store as a client elsewhere would have them stored (127.0.0.2 is this machine, but not one of
        /// its own addresses, so the lines go over net.tcp and binary TCP), while the client polls.
        /// </summary>
        [Fact]
        public void ScansIntoTheStoreOverTheNetworkEnd()
        {
            for (int i = 0; i < 3; i++)
            {
                var rangeScan = new RangeScan(new HxWindow(new Direction(0, 0), 0.05, 0.01), FieldOfViewType.Window, default(ResolutionType),
                    RangeScanMode.Standard, 10, 0.02, 0.02);
                rangeScan.SetScanModeParameters(null, QualityType.Normal, null, null);
                var scan = Task.Run(() =>
                {
                    long timeStamp;
                    Assert.True(_scanner.ScanControl.Run(new ActivityGroup("scan", rangeScan), new ScanStoreConnection("127.0.0.2")));
                    // The task keeps calling state and progress until the activity group stops
                    // executing, so the proxy stays busy through the whole scan.
                    while (_scanner.ScanControl.GetState(out timeStamp).CheckFlag(ScanControlState.ExecutingActivityGroup))
                    {
                        _scanner.ScanControl.GetProgress();
                    }
                });

                Assert.True(scan.Wait(TimeSpan.FromSeconds(30)), "scan " + i + " did not end");
                RangeScanResult result = _scanner.ScanControl.GetResult<RangeScanResult>(rangeScan);
                Assert.Equal(ResultState.Success, result.State);
                // The number of scanned lines must equal the azimuth count, so no line was lost on
                // its way to the store.
                Assert.Equal(result.NumAz, result.NumScannedLines);
            }
        }

        [Fact]
        public void ManyClientsAreServedAtOnce()
        {
            var proxies = new List<IScanControl>();
            try
            {
                for (int i = 0; i < 12; i++)
                {
                    // Each connect runs on a pool task bounded to 10 seconds, so a server that
                    // stops accepting clients fails the loop instead of hanging it.
                    var connect = Task.Run(() => ScanControlFactory.Create("localhost"));
                    Assert.True(connect.Wait(TimeSpan.FromSeconds(10)), "client " + i + " not served");
                    proxies.Add(connect.Result);
                }
                var calls = proxies.Select(p => Task.Run(() => p.GetSystemInfo())).ToArray();

                Assert.True(Task.WaitAll(calls, TimeSpan.FromSeconds(10)), "a client got no reply");
            }
            finally
            {
                // Abort tears each channel down at once without a graceful close, and it also runs
                // when a connect or call has failed.
                proxies.ForEach(p => ((ICommunicationObject)p).Abort());
            }
        }
    }
}
