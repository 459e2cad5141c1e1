using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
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
                for (int i = 0; i < 15 || !Volatile.Read(ref scanned); i++)
                {
                    try
                    {
                        long timeStamp;
                        if ((i + t) % 2 == 0 ? proxy.GetSystemInfo().SerialNr != serialNr
                            : !proxy.GetState(out timeStamp).CheckFlag(ScanControlState.SensorConnected) || timeStamp == 0 || proxy.GetProgress() == null)
                        {
                            lock (failures) failures.Add("wrong answer");
                        }
                    }
                    catch (Exception e)
                    {
                        lock (failures) failures.Add(e.Message);
                    }
                }
            })).ToArray();

            RangeScanResult result = _scanner.Scan();
            Volatile.Write(ref scanned, true);

            Assert.True(Task.WaitAll(pollers, TimeSpan.FromSeconds(60)), "a call got no reply");
            Assert.Empty(failures);
            Assert.Equal(ResultState.Success, result.State);
        }

        [Fact]
        public void ManyClientsAreServedAtOnce()
        {
            var proxies = new List<IScanControl>();
            try
            {
                for (int i = 0; i < 12; i++)
                {
                    var connect = Task.Run(() => ScanControlFactory.Create("localhost"));
                    Assert.True(connect.Wait(TimeSpan.FromSeconds(10)), "client " + i + " not served");
                    proxies.Add(connect.Result);
                }
                var calls = proxies.Select(p => Task.Run(() => p.GetSystemInfo())).ToArray();

                Assert.True(Task.WaitAll(calls, TimeSpan.FromSeconds(10)), "a client got no reply");
            }
            finally
            {
                proxies.ForEach(p => ((ICommunicationObject)p).Abort());
            }
        }
    }
}
