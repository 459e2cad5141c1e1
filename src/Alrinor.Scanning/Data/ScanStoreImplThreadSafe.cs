/*
 * Wraps another store implementation so that every member call, including adding and removing
 * event handlers, runs while holding one private lock. Threads can then share a single store, one
 * call at a time. Results and exceptions pass through unchanged.
 */
using System;
using System.IO;
using System.Threading;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Serialises every call into a shared <see cref="IScanStoreImpl"/>.
    /// </summary>
    public class ScanStoreImplThreadSafe : IScanStoreImpl
    {
        private readonly IScanStoreImpl _impl;
        /// <summary>
        /// The one lock for every member. Long calls such as CopyProject and ImportProject hold it
        /// throughout, so all other calls wait until they end.
        /// </summary>
        private readonly object _lock = new object();

        public ScanStoreImplThreadSafe(IScanStoreImpl scanStoreImpl)
        {
            _impl = scanStoreImpl;
        }

        public event EventHandler<DiskInfoChangedEventArgs> DiskInfoChanged
        {
            // The wrapped store raises DiskInfoChanged from inside its own calls, so handlers run
            // on the calling thread while this lock is held, and other threads calling into this
            // wrapper wait until the handlers return.
            add { lock (_lock) { _impl.DiskInfoChanged += value; } }
            remove { lock (_lock) { _impl.DiskInfoChanged -= value; } }
        }

        public void InitDataPath(StorageLocation location, string path, bool create) { lock (_lock) { _impl.InitDataPath(location, path, create); } }
        public void AttachLocation(StorageLocation location) { lock (_lock) { _impl.AttachLocation(location); } }
        public void DetachLocation(StorageLocation location) { lock (_lock) { _impl.DetachLocation(location); } }
        public bool IsLocationAvailable(StorageLocation location) { lock (_lock) { return _impl.IsLocationAvailable(location); } }
        public DiskInfo GetDiskInfo(StorageLocation location) { lock (_lock) { return _impl.GetDiskInfo(location); } }
        public void Format(StorageLocation location) { lock (_lock) { _impl.Format(location); } }

        public Guid[] LoadProjectIds() { lock (_lock) { return _impl.LoadProjectIds(); } }
        public Project LoadProject(Guid projectId) { lock (_lock) { return _impl.LoadProject(projectId); } }
        public ProjectInfo LoadProjectInfo(Guid projectId) { lock (_lock) { return _impl.LoadProjectInfo(projectId); } }
        public void SaveProject(Project project) { lock (_lock) { _impl.SaveProject(project); } }
        public void DeleteProject(Guid projectId) { lock (_lock) { _impl.DeleteProject(projectId); } }

        public T Load<T>(Guid projectId, string id) where T : class { lock (_lock) { return _impl.Load<T>(projectId, id); } }
        public T[] LoadAll<T>(Guid projectId) where T : class { lock (_lock) { return _impl.LoadAll<T>(projectId); } }
        public void Save<T>(Guid projectId, string id, T entity) where T : class { lock (_lock) { _impl.Save(projectId, id, entity); } }
        public bool Delete<T>(Guid projectId, string id) where T : class { lock (_lock) { return _impl.Delete<T>(projectId, id); } }

        /// <summary>
        /// Only opening the stream is serialised. Reading, writing and disposing the returned
        /// stream happen outside the lock, and the caller owns the stream.
        /// </summary>
        public Stream OpenBlob(Guid projectId, string relativePath, bool write, bool append) { lock (_lock) { return _impl.OpenBlob(projectId, relativePath, write, append); } }
        public bool DeleteBlob(Guid projectId, string relativePath) { lock (_lock) { return _impl.DeleteBlob(projectId, relativePath); } }
        public void MoveBlob(Guid projectId, string sourceRelativePath, string destinationRelativePath) { lock (_lock) { _impl.MoveBlob(projectId, sourceRelativePath, destinationRelativePath); } }
        public bool BlobExists(Guid projectId, string relativePath) { lock (_lock) { return _impl.BlobExists(projectId, relativePath); } }

        public void CopyProject(Guid projectId, StorageLocation destination, bool cleanDestination, Progress progress, CancellationToken cancellationToken)
        {
            lock (_lock) { _impl.CopyProject(projectId, destination, cleanDestination, progress, cancellationToken); }
        }

        /// <summary>
        /// The import runs wholly under the lock. The wrapped store calls its own members directly,
        /// so the lock is not taken again for each saved entity.
        /// </summary>
        public bool ImportProject(Guid projectId, IScanStore source, StorageLocation location, bool overwrite, Progress progress, CancellationToken cancellationToken)
        {
            lock (_lock) { return _impl.ImportProject(projectId, source, location, overwrite, progress, cancellationToken); }
        }
    }
}
