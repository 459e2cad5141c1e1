/*
 * Builds a mono process running StorageService.exe and drives it only through its client
 * factories. The test starts a store on a port and a folder, checks which further starts are
 * refused, and adds two projects through the store's own proxy. It then stops the store, checks
 * that its ports are free, and restarts it on the same folder to see that the projects were kept.
 * Every step depends on the store state left by the step before it, so the order of the assertions
 * matters.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Xunit;

namespace Alrinor.Tests
{
    public class StorageServiceTests
    {
        /// <summary>
        /// The program as the README starts it (StorageService.exe beside the tests; the tests run under Xvfb for its tray
        /// icon), reached as clients reach it (StorageServiceFactory on localhost): a store is started, browsed through
        /// one net.tcp proxy, stopped and started again on its folder, and ShutDown ends the program.
        /// </summary>
        [Fact]
        public void StartsRefusesAndStopsStores()
        {
            // The folder is not created here; the store creates it, and the Projects check below
            // relies on that.
            string dir = Path.Combine(Path.GetTempPath(), "storage-" + Guid.NewGuid().ToString("N"));
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StorageService.exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process program = Process.Start(start))
            {
                try
                {
                    IStorageService service = null;
                    // Each try builds a new proxy, because the program may not listen yet;
                    // WaitUntil swallows the connection errors until 30 s have passed.
                    SimulatedScannerFixture.WaitUntil(() => (service = StorageServiceFactory.Create("localhost")).GetAvailablePorts().Any(), 30);
                    Assert.Equal(StorageServiceError.Success, service.StartStoreService(10101, dir));
                    // 10106 is refused because it is the binary RPC port that the store on 10101
                    // already holds, as the next assertions show.
                    Assert.Equal(StorageServiceError.InvalidPort, service.StartStoreService(10106, dir + "2"));
                    // A second store on a folder already served is refused, even on a free port.
                    Assert.Equal(StorageServiceError.StoragePathAlreadyInUse, service.StartStoreService(10102, dir));
                    Assert.Equal(10106, service.GetBinaryRpcPort(10101));
                    Assert.DoesNotContain(10101, service.GetAvailablePorts());

                    IScanStore store = ScanStoreFactory.Create("localhost", 10101);
                    Assert.Empty(store.GetProjects());
                    Assert.True(Directory.Exists(Path.Combine(dir, "Projects")));
                    var system = new SystemInfo { SerialNr = "1", InstrumentType = "P20" };
                    Guid hall = store.InitProject("Hall", "", "S1", system, null).ProjectId;
                    Guid yard = store.InitProject("Yard", "", "S1", system, null).ProjectId;
                    Assert.Equal(new[] { hall, yard }.OrderBy(id => id), store.GetProjects().Select(p => p.Id).OrderBy(id => id));
                    Assert.Equal("Yard", store.GetProject(yard).Name);

                    Assert.Equal(StorageServiceError.Success, service.StopStoreService(10101));
                    // Stopping frees 10101, so all five store ports from 10101 to 10105 are
                    // offered again.
                    Assert.Equal(new[] { 10101, 10102, 10103, 10104, 10105 }, service.GetAvailablePorts());
                    // Nothing may still listen on the store port or its RPC port, so connecting
                    // throws.
                    Assert.Throws<SocketException>(() => new TcpClient("localhost", 10101));
                    Assert.Throws<SocketException>(() => new TcpClient("localhost", 10106));

                    Assert.Equal(StorageServiceError.Success, service.StartStoreService(10101, dir));
                    // Both project ids come back after the restart, so they were read from the
                    // folder on disk.
                    Assert.Equal(new[] { hall, yard }.OrderBy(id => id), ScanStoreFactory.Create("localhost", 10101).GetProjects().Select(p => p.Id).OrderBy(id => id));
                    service.ShutDown();
                    Assert.True(program.WaitForExit(30000));
                }
                finally
                {
                    // If an assertion fails before ShutDown, the program is killed so that it does
                    // not keep the ports for later tests.
                    if (!program.HasExited)
                    {
                        program.Kill();
                    }
                    program.WaitForExit();
                }
            }
        }
    }
}
