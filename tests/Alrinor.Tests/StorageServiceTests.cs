using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.P20;
using Xunit;

namespace Alrinor.Tests
{
    public class StorageServiceTests
    {
        /// <summary>
        /// The service as the program creates it (StorageServer.Create), reached as clients reach it
        /// (StorageServiceFactory on localhost): a store is started, browsed through one net.tcp proxy and stopped.
        /// </summary>
        [Fact]
        public void StartsRefusesAndStopsStores()
        {
            string dir = Path.Combine(Path.GetTempPath(), "storage-" + Guid.NewGuid().ToString("N"));
            var server = new StorageServer();
            server.Create();
            try
            {
                IStorageService service = StorageServiceFactory.Create("localhost");
                Assert.Equal(StorageServiceError.Success, service.StartStoreService(10101, dir));
                Assert.Equal(StorageServiceError.InvalidPort, service.StartStoreService(10106, dir + "2"));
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
                Assert.Equal(new[] { 10101, 10102, 10103, 10104, 10105 }, service.GetAvailablePorts());
                Assert.Throws<SocketException>(() => new TcpClient("localhost", 10101));
                Assert.Throws<SocketException>(() => new TcpClient("localhost", 10106));
            }
            finally
            {
                server.SystemModuleContainer.Resolve<StorageServiceHost>().Dispose();
                server.SystemModuleContainer.Resolve<StorageServiceImpl>().Dispose();
            }
        }
    }
}
