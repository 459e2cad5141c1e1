/*
 * Tests of the scan store's write and read paths. A result is prepared through the control side,
 * its line bytes are written one line at a time, and the result is finalized; the same bytes must
 * then come back through the read side, either in process or over TCP. Each test builds its own
 * store in a new temporary directory through NewStore, and AssertReadBack expects that store to
 * hold exactly one result. A further test checks that the transactional wrapper keeps uncommitted
 * and rolled-back changes out of other transactions.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.ScanControl;
using Xunit;

namespace Alrinor.Tests
{
    public class ScanStoreTests
    {
        /// <summary>A short line and one of a few MB, as a scan line can be.</summary>
        private static readonly byte[][] Lines = { new byte[] { 1, 2, 3 }, Enumerable.Range(0, 3 << 20).Select(i => (byte)(i % 251)).ToArray() };

        /// <summary>The store as the scanner and the storage service join it.</summary>
        private static IScanStoreImpl NewStore(out string dir)
        {
            dir = Path.Combine(Path.GetTempPath(), "store-" + Guid.NewGuid().ToString("N"));
            var impl = new ScanStoreImplThreadSafe(new ScanStoreImpl(new FileSystemManager()));
            impl.InitDataPath(StorageLocation.InternalMemory, dir, true);
            return impl;
        }

        private static RangeScanResult NewResult(IScanStore store)
        {
            Setup setup = store.InitProject("Hall", "", "S1", new SystemInfo { SerialNr = "1", InstrumentType = "P20" }, null);
            return new RangeScanResult(Guid.NewGuid(), Guid.NewGuid(), setup.ProjectId, setup.Id, Guid.NewGuid(), DateTime.Now);
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the operating system pick a free loopback port. The listener
            // is stopped at once and only the number is returned, so the port is free again when a
            // host binds it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void AssertReadBack(IScanStore store, Result result)
        {
            Assert.Contains(store.GetProjects(), p => p.Id == result.ProjectId);
            Assert.NotNull(store.GetSetup(result.ProjectId, result.SetupId));
            // Assert.Single also requires that the setup has exactly one result, named as
            // PrepareTaskResult named the first range scan.
            Assert.Equal("RangeScan1", Assert.Single(store.GetResults(result.ProjectId, result.SetupId)).Name);
            // Lines are read through a blob handle that is opened once and closed after all lines;
            // each line's stream is copied in full and compared byte for byte.
            Guid handle = store.OpenScanBlob(result.ProjectId, result.Id);
            for (int line = 0; line < Lines.Length; line++)
            {
                var buffer = new MemoryStream();
                store.GetLineStream(handle, line).CopyTo(buffer);
                Assert.Equal(Lines[line], buffer.ToArray());
            }
            store.CloseScanBlob(handle);
        }

        [Fact]
        public void ResultWrittenThroughControlStoreIsReadBack()
        {
            string dir;
            IScanStoreImpl impl = NewStore(out dir);
            var store = new ScanStoreService(impl);
            IControlScanStore control = new ControlScanStoreService(impl);
            RangeScanResult result = NewResult(store);

            result.Name = control.PrepareTaskResult(result, BinaryType.P20V2);
            for (int line = 0; line < Lines.Length; line++)
            {
                control.WriteBinaryData(new BinaryData
                {
                    ResultId = result.Id, BinaryType = BinaryType.P20V2, LineNumber = line,
                    Size = Lines[line].Length, Data = new MemoryStream(Lines[line])
                });
            }
            control.FinalizeResult(result);

            AssertReadBack(store, result);
            // Both lines land in one slice file, so its length is 3 + 3,145,728 = 3,145,731 bytes,
            // and the index file beside it holds one record per line.
            string slice = Path.Combine(dir, "Projects", result.ProjectId.ToString(), "Results", result.Id.ToString(), "P20V2_0.bin");
            Assert.Equal(Lines[0].Length + Lines[1].Length, new FileInfo(slice).Length);
            Assert.Equal(2 * LineIndexEntry.RecordSize, new FileInfo(slice + ".idx").Length);
        }

        /// <summary>
        /// As the scanner's combined proxy: prepare and finalize through 014's net.tcp proxy, the lines through its
        /// binary proxy; read back as clients read, each side through one net.tcp proxy for all its calls.
        /// </summary>
        [Fact]
        public void ResultWrittenOverBinaryTcpIsReadBack()
        {
            string dir;
            IScanStoreImpl impl = NewStore(out dir);
            var store = new ScanStoreService(impl);
            var controlService = new ControlScanStoreService(impl);
            int netTcpPort = FreePort(), binaryPort = FreePort();
            // The net.tcp host serves both reading and control; the binary host is started on its
            // own port before the control service is added to it.
            using (new ScanStoreServiceHost(store, netTcpPort, controlService))
            using (var binaryHost = new BinaryRpcServiceHost())
            {
                binaryHost.Start(binaryPort);
                binaryHost.AddService(controlService);
                var control = new ControlScanStoreNetTcpProxy("localhost", netTcpPort);
                RangeScanResult result = NewResult(store);
                result.Name = control.PrepareTaskResult(result, BinaryType.P20V2);

                var binary = new ControlScanStoreBinaryTcpProxy("127.0.0.1", binaryPort);
                // The binary proxy prepares the same result again before it sends lines. It is
                // finalized with null before the net.tcp side finalizes the result itself.
                binary.PrepareTaskResult(result, BinaryType.P20V2);
                for (int line = 0; line < Lines.Length; line++)
                {
                    binary.WriteBinaryData(new BinaryData
                    {
                        ResultId = result.Id, BinaryType = BinaryType.P20V2, LineNumber = line,
                        Size = Lines[line].Length, Data = new MemoryStream(Lines[line])
                    });
                }
                binary.FinalizeResult(null);
                control.FinalizeResult(result);

                // Read-back goes through a new client created by ScanStoreFactory, so the data
                // must have reached the store and not only the writing proxies.
                AssertReadBack(ScanStoreFactory.Create("localhost", netTcpPort), result);
            }
        }

        [Fact]
        public void CommittedTransactionIsSeenAndRolledBackOneIsNot()
        {
            string dir;
            var store = new TransactionalStore(NewStore(out dir));
            var committed = new Project { Name = "Committed" };
            var rolledBack = new Project { Name = "RolledBack" };

            IScanStoreTransaction first = store.BeginTransaction();
            first.InsertOrUpdate(committed);
            // The writing transaction sees its own uncommitted insert, while a transaction begun
            // beside it does not.
            Assert.NotNull(first.LoadProject(committed.Id));
            Assert.Null(store.BeginTransaction().LoadProject(committed.Id));
            Assert.True(first.Commit());

            IScanStoreTransaction second = store.BeginTransaction();
            second.InsertOrUpdate(rolledBack);
            Assert.True(second.Rollback());

            IScanStoreTransaction third = store.BeginTransaction();
            Assert.Equal("Committed", third.LoadProject(committed.Id).Name);
            Assert.Null(third.LoadProject(rolledBack.Id));
            // The store directory is new, so the committed project must be the only id.
            Assert.Equal(new[] { committed.Id }, store.LoadProjectIds());
        }
    }
}
