using System;
using System.IO;
using System.Threading;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The storage behind the scan store services: one data folder per <see cref="StorageLocation"/>,
    /// one folder per project holding its entities (by kind and id) and blobs.
    /// </summary>
    public interface IScanStoreImpl
    {
        event EventHandler<DiskInfoChangedEventArgs> DiskInfoChanged;

        void InitDataPath(StorageLocation location, string path, bool create);
        void AttachLocation(StorageLocation location);
        void DetachLocation(StorageLocation location);
        bool IsLocationAvailable(StorageLocation location);
        DiskInfo GetDiskInfo(StorageLocation location);
        void Format(StorageLocation location);

        Guid[] LoadProjectIds();
        Project LoadProject(Guid projectId);
        ProjectInfo LoadProjectInfo(Guid projectId);
        void SaveProject(Project project);
        void DeleteProject(Guid projectId);

        /// <summary>Loads the entity of kind <typeparamref name="T"/> stored under <paramref name="id"/>, or null.</summary>
        T Load<T>(Guid projectId, string id) where T : class;
        T[] LoadAll<T>(Guid projectId) where T : class;
        void Save<T>(Guid projectId, string id, T entity) where T : class;
        bool Delete<T>(Guid projectId, string id) where T : class;

        /// <summary>Opens a blob file by its path relative to the project folder.</summary>
        Stream OpenBlob(Guid projectId, string relativePath, bool write, bool append);
        bool DeleteBlob(Guid projectId, string relativePath);
        void MoveBlob(Guid projectId, string sourceRelativePath, string destinationRelativePath);
        bool BlobExists(Guid projectId, string relativePath);

        /// <summary>Copies a project folder, same id, into another location.</summary>
        void CopyProject(Guid projectId, StorageLocation destination, bool cleanDestination, Progress progress, CancellationToken cancellationToken);

        bool ImportProject(Guid projectId, IScanStore source, StorageLocation location, bool overwrite, Progress progress, CancellationToken cancellationToken);
    }
}
