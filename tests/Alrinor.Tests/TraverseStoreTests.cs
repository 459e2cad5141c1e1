/*
 * Writes a traverse through a thread-safe, file-backed store opened on a temporary folder and
 * reads it back through the project. The project's setup supplies the traverse's single station.
 * It then changes that station's instrument height and deletes the traverse.
 */
using System;
using System.IO;
using System.Linq;
using Alrinor.Scanning;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Xunit;

namespace Alrinor.Tests
{
    public class TraverseStoreTests
    {
        [Fact]
        public void TraverseWrittenThroughStoreIsReadBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), "traverse-" + Guid.NewGuid().ToString("N"));
            var impl = new ScanStoreImplThreadSafe(new ScanStoreImpl(new FileSystemManager()));
            impl.InitDataPath(StorageLocation.InternalMemory, dir, true);
            IScanStore store = new ScanStoreService(impl);
            Setup setup = store.InitProject("Road", "", "S1", new SystemInfo { SerialNr = "1", InstrumentType = "P20" }, null);
            // Fetched before the traverse exists; storing this stale copy afterwards checks that a
            // project update does not drop the traverse.
            Project staleProject = store.GetProject(setup.ProjectId);

            var traverse = new Traverse(setup.ProjectId, "T1", "", "");
            // One setup with no foresight, so the only station is also the last one.
            traverse.AddTraverseSetupWithoutForesight(setup.Id, setup.StationPoint.CurrentCoordinate);
            store.Update(traverse);
            store.Update(staleProject);

            Traverse read = Assert.Single(store.GetProject(setup.ProjectId).Traverses);
            Assert.Equal(traverse.Id, read.Id);
            Assert.Equal(setup.Id, Assert.Single(read.TraverseSetups).SetupId);
            TraverseStation station = Assert.Single(store.GetTraverseStations(read));
            Assert.Equal("S1", station.StationPoint.Name);
            Assert.True(station.IsLastStation);

            Assert.True(store.ChangeTraverseInstrumentHeight(setup.ProjectId, setup.Id, 1.5));
            Assert.Equal(1.5, store.GetTraverseStations(read).Single().Setup.HeightOverPoint);

            store.DeleteTraverse(setup.ProjectId, traverse.Id);
            Assert.Empty(store.GetProject(setup.ProjectId).Traverses);
            Directory.Delete(dir, true);
        }
    }
}
