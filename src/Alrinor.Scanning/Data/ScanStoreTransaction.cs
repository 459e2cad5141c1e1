/*
 * Buffers one transaction's store changes in memory and replays them on commit. Each write records
 * the new value in an overlay and queues a closure in `_operations` that does the real write on
 * `IScanStoreImpl`. Projects go in `_projects` and everything else in `_entities`, with a null
 * value marking a removal. Loads look in the overlay first and fall back to the store. `Commit`
 * runs the closures in queue order under `_sync`, turns the per-project change kinds into events
 * and passes them to the callback. Writable blob streams write to a temp file that a queued move
 * puts in place on commit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A transaction of <see cref="TransactionalStore"/>. Changes are kept in memory (blobs in temporary
    /// files beside their target) and seen by this transaction's loads; <see cref="Commit"/> writes them to
    /// the store in order, <see cref="Rollback"/> drops them. Results are deleted outright, so loads have no
    /// deleted results to include.
    /// </summary>
    public class ScanStoreTransaction : IScanStoreTransaction
    {
        /// <summary>
        /// Every queued operation and every fallback load goes through this store.
        /// </summary>
        private readonly IScanStoreImpl _impl;
        /// <summary>
        /// Receives the change events after a successful commit; null means nobody is told.
        /// </summary>
        private readonly Action<IEnumerable<DataChangedEvent>> _committed;
        /// <summary>
        /// Makes this transaction's temp blob paths distinct from those of other transactions on
        /// the same blob.
        /// </summary>
        private readonly Guid _id = Guid.NewGuid();
        /// <summary>
        /// Guards all the overlay collections below.
        /// </summary>
        private readonly object _sync = new object();

        /// <summary>
        /// Pending project states by id; a null value means the project was deleted in this
        /// transaction, which is how `ProjectDeleted` and the loads tell it from an untouched
        /// project.
        /// </summary>
        private readonly Dictionary<Guid, Project> _projects = new Dictionary<Guid, Project>();
        /// <summary>
        /// Pending entities keyed by `Key&lt;T&gt;`; a null value marks a removal, so `Get` returns
        /// null and `GetAll` drops the stored item with that id.
        /// </summary>
        private readonly Dictionary<string, object> _entities = new Dictionary<string, object>();
        /// <summary>
        /// Writes replayed in the order they were queued, so a `Put` followed by a `Remove` of the
        /// same key ends with the entity deleted.
        /// </summary>
        private readonly List<Action> _operations = new List<Action>();
        /// <summary>
        /// Temp blob files (project id, path) to delete on rollback or on a failed commit.
        /// </summary>
        private readonly List<KeyValuePair<Guid, string>> _tempBlobs = new List<KeyValuePair<Guid, string>>();
        /// <summary>
        /// The strongest change kind per project, merged by `Changed`.
        /// </summary>
        private readonly Dictionary<Guid, DataChangeType> _changes = new Dictionary<Guid, DataChangeType>();

        public ScanStoreTransaction(IScanStoreImpl scanStoreImpl, Action<IEnumerable<DataChangedEvent>> committed)
        {
            _impl = scanStoreImpl;
            _committed = committed;
        }

        #region Commit / rollback

        public bool Commit()
        {
            List<DataChangedEvent> changes;
            lock (_sync)
            {
                // If an operation throws, the rest are skipped, the temp files are dropped, all
                // state is cleared and false is returned; the exception is not rethrown.
                try
                {
                    foreach (Action operation in _operations)
                    {
                        operation();
                    }
                }
                catch (Exception)
                {
                    this.DropTempBlobs();
                    this.Reset();
                    return false;
                }
                // Events are taken before `Reset` clears `_changes`.
                changes = _changes.Select(c => new DataChangedEvent(c.Key, c.Value)).ToList();
                // After a commit the queued moves have consumed the temp files, so they are
                // forgotten rather than deleted.
                _tempBlobs.Clear();
                this.Reset();
            }
            // The callback runs after the lock is released, with the snapshot taken inside it.
            if (_committed != null)
            {
                _committed(changes);
            }
            return true;
        }

        public bool Rollback()
        {
            // Discards everything queued and deletes the temp blob files; it always returns true.
            lock (_sync)
            {
                this.DropTempBlobs();
                this.Reset();
            }
            return true;
        }

        /// <summary>
        /// `_tempBlobs` is left to the callers, since commit forgets the temp files while rollback
        /// deletes them.
        /// </summary>
        private void Reset()
        {
            _projects.Clear();
            _entities.Clear();
            _operations.Clear();
            _changes.Clear();
        }

        private void DropTempBlobs()
        {
            // An `IOException` on one file is swallowed so the remaining files are still tried;
            // other exceptions propagate.
            foreach (var temp in _tempBlobs)
            {
                try
                {
                    _impl.DeleteBlob(temp.Key, temp.Value);
                }
                catch (IOException)
                {
                }
            }
            _tempBlobs.Clear();
        }

        /// <summary>
        /// Created and Deleted are not downgraded to Modified, and Deleted replaces anything. For
        /// example, inserting a project gives Created, and adding a tag then leaves it Created.
        /// Deleting the project after that gives Deleted, and a later Created leaves it Deleted.
        /// </summary>
        private void Changed(Guid projectId, DataChangeType type)
        {
            DataChangeType existing;
            if (_changes.TryGetValue(projectId, out existing) && existing != DataChangeType.Modified)
            {
                if (type != DataChangeType.Deleted)
                {
                    return;
                }
            }
            _changes[projectId] = type;
        }

        #endregion

        #region Overlay helpers

        /// <summary>
        /// Builds the overlay key, e.g. "Tag|&lt;projectId&gt;|&lt;tagId&gt;", so that `GetAll` can
        /// select by type and project prefix and `DeleteProject` by "|projectId|".
        /// </summary>
        private static string Key<T>(Guid projectId, string id)
        {
            return typeof(T).Name + "|" + projectId + "|" + id;
        }

        /// <summary>
        /// A hit in the overlay, including a null removal marker, is returned without asking the
        /// store.
        /// </summary>
        private T Get<T>(Guid projectId, string id) where T : class
        {
            lock (_sync)
            {
                object value;
                if (_entities.TryGetValue(Key<T>(projectId, id), out value))
                {
                    return (T)value;
                }
            }
            // A project deleted in this transaction hides all its stored entities.
            return this.ProjectDeleted(projectId) ? null : _impl.Load<T>(projectId, id);
        }

        /// <summary>
        /// Stored items are keyed by `IdOf` so that overlay entries with the same id replace or
        /// remove them. For example, stored tags A and B, with B removed and C put here, give A and
        /// C. The order of the returned array follows the dictionary.
        /// </summary>
        private T[] GetAll<T>(Guid projectId) where T : class
        {
            string prefix = typeof(T).Name + "|" + projectId + "|";
            var result = new Dictionary<string, T>();
            if (!this.ProjectDeleted(projectId) && _impl.LoadProjectIds().Contains(projectId))
            {
                foreach (T item in _impl.LoadAll<T>(projectId))
                {
                    result[this.IdOf(item)] = item;
                }
            }
            lock (_sync)
            {
                foreach (var pair in _entities.Where(e => e.Key.StartsWith(prefix, StringComparison.Ordinal)))
                {
                    string id = pair.Key.Substring(prefix.Length);
                    if (pair.Value == null)
                    {
                        result.Remove(id);
                    }
                    else
                    {
                        result[id] = (T)pair.Value;
                    }
                }
            }
            return result.Values.ToArray();
        }

        /// <summary>
        /// Each id must match the string the matching `Put` call uses for that type, or overlay
        /// entries would not line up with stored ones; any other type throws
        /// `NotSupportedException`.
        /// </summary>
        private string IdOf(object item)
        {
            var tag = item as Tag;
            if (tag != null) return tag.Id.ToString();
            var bundle = item as Bundle;
            if (bundle != null) return bundle.Id.ToString();
            var thumbnail = item as Thumbnail;
            if (thumbnail != null) return thumbnail.Id.ToString();
            var link = item as Link;
            if (link != null) return LinkId(link.FromSetupId, link.ToSetupId);
            var result = item as Result;
            if (result != null) return result.Id.ToString();
            throw new NotSupportedException(item.GetType().Name);
        }

        /// <summary>
        /// A link has no id of its own and is keyed by its two setups as "from_to".
        /// </summary>
        private static string LinkId(Guid fromSetupId, Guid toSetupId)
        {
            return fromSetupId + "_" + toSetupId;
        }

        /// <summary>
        /// The overlay and the queued save hold the same object, so changes made to it after this
        /// call are what gets saved at commit.
        /// </summary>
        private void Put<T>(Guid projectId, string id, T entity) where T : class
        {
            lock (_sync)
            {
                _entities[Key<T>(projectId, id)] = entity;
                _operations.Add(() => _impl.Save(projectId, id, entity));
                this.Changed(projectId, DataChangeType.Modified);
            }
        }

        /// <summary>
        /// The null value hides the stored entity from this transaction's loads until the delete
        /// runs at commit.
        /// </summary>
        private void Remove<T>(Guid projectId, string id) where T : class
        {
            lock (_sync)
            {
                _entities[Key<T>(projectId, id)] = null;
                _operations.Add(() => _impl.Delete<T>(projectId, id));
                this.Changed(projectId, DataChangeType.Modified);
            }
        }

        private bool ProjectDeleted(Guid projectId)
        {
            lock (_sync)
            {
                Project project;
                // Present with a null value means deleted here; absent means this transaction has
                // not touched the project.
                return _projects.TryGetValue(projectId, out project) && project == null;
            }
        }

        private Project GetExistingProject(Guid projectId)
        {
            // Goes through the overlay, so a project inserted earlier in this transaction counts
            // as existing.
            Project project = this.LoadProject(projectId);
            if (project == null)
            {
                throw new ArgumentException(string.Format("Project {0} does not exist", projectId), "projectId");
            }
            return project;
        }

        private void PutProject(Project project, DataChangeType type)
        {
            lock (_sync)
            {
                // Later loads in this transaction return this same object, so setup edits made on
                // it are seen at once.
                _projects[project.Id] = project;
                _operations.Add(() => _impl.SaveProject(project));
                this.Changed(project.Id, type);
            }
        }

        #endregion

        #region Loads

        public bool IsLocationAvailable(StorageLocation location)
        {
            return _impl.IsLocationAvailable(location);
        }

        public bool ExistProject(Func<Project, bool> predicate)
        {
            // The union adds projects that exist only in this transaction; `LoadProject` returns
            // null for deleted ones, which the null check skips.
            var ids = new HashSet<Guid>(_impl.LoadProjectIds());
            lock (_sync)
            {
                ids.UnionWith(_projects.Keys);
            }
            return ids.Select(this.LoadProject).Any(p => p != null && predicate(p));
        }

        public Project LoadProject(Guid projectId)
        {
            lock (_sync)
            {
                Project project;
                // A hit returns the pending project, or null for one deleted here, without
                // consulting the store.
                if (_projects.TryGetValue(projectId, out project))
                {
                    return project;
                }
            }
            return _impl.LoadProject(projectId);
        }

        public ProjectInfo LoadProjectInfo(Guid projectId)
        {
            lock (_sync)
            {
                Project project;
                if (_projects.TryGetValue(projectId, out project))
                {
                    // Builds the info from the pending project so it agrees with this
                    // transaction's changes.
                    return project == null ? null : new ProjectInfo(project.Id, project.Name, project.ScannerType)
                    {
                        Location = project.Location,
                        ModificationIndex = project.ModificationIndex
                    };
                }
            }
            return _impl.LoadProjectInfo(projectId);
        }

        public Setup LoadSetup(Guid projectId, Guid setupId)
        {
            Project project = this.LoadProject(projectId);
            // Setups live inside the project, so this reads the overlay's copy when there is one.
            return project == null ? null : project.Setups.FirstOrDefault(s => s.Id == setupId);
        }

        public SetupPose LoadSetupPose(Guid projectId, Guid setupId)
        {
            return this.Get<SetupPose>(projectId, setupId.ToString());
        }

        public TraverseSetup LoadTraverseSetup(Guid projectId, Guid setupId)
        {
            return this.Get<TraverseSetup>(projectId, setupId.ToString());
        }

        public Result LoadResult(Guid projectId, Guid resultId, bool includeDeleted)
        {
            return this.Get<Result>(projectId, resultId.ToString());
        }

        public Result[] LoadResults(Guid projectId, Guid setupId, bool includeDeleted)
        {
            // Sorted by `Begin`, because `GetAll` returns items in dictionary order.
            return this.GetAll<Result>(projectId).Where(r => r.SetupId == setupId).OrderBy(r => r.Begin).ToArray();
        }

        public Activity LoadActivity(Guid projectId, Guid activityId)
        {
            return this.Get<Activity>(projectId, activityId.ToString());
        }

        public Tag LoadTag(Guid projectId, Guid tagId)
        {
            return this.Get<Tag>(projectId, tagId.ToString());
        }

        public Tag[] LoadTags(Guid projectId)
        {
            return this.GetAll<Tag>(projectId);
        }

        public Link LoadLink(Guid projectId, Guid fromSetupId, Guid toSetupId)
        {
            return this.Get<Link>(projectId, LinkId(fromSetupId, toSetupId));
        }

        public Link[] LoadLinks(Guid projectId)
        {
            return this.GetAll<Link>(projectId);
        }

        public Bundle LoadBundle(Guid projectId, Guid bundleId)
        {
            return this.Get<Bundle>(projectId, bundleId.ToString());
        }

        public Bundle[] LoadBundles(Guid projectId)
        {
            return this.GetAll<Bundle>(projectId);
        }

        public Thumbnail LoadThumbnail(Guid projectId, Guid thumbnailId)
        {
            return this.Get<Thumbnail>(projectId, thumbnailId.ToString());
        }

        public Thumbnail[] LoadThumbnails(Guid projectId)
        {
            return this.GetAll<Thumbnail>(projectId);
        }

        #endregion

        #region Inserts and updates

        public void InsertOrUpdate(Project project)
        {
            // The storage location is checked only for a project that does not exist yet.
            bool exists = this.LoadProject(project.Id) != null;
            if (!exists && !_impl.IsLocationAvailable(project.Location))
            {
                throw new InvalidOperationException(string.Format("Storage location {0} is not available", project.Location));
            }
            // The caller's object is incremented and kept by reference in the overlay.
            project.ModificationIndex++;
            this.PutProject(project, exists ? DataChangeType.Modified : DataChangeType.Created);
        }

        public void InsertOrUpdate(Setup setup)
        {
            // Throws `ArgumentException` if the project exists neither in the store nor in this
            // transaction.
            Project project = this.GetExistingProject(setup.ProjectId);
            ScanStoreService.ReplaceOrAddSetup(project, setup);
            project.ModificationIndex++;
            this.PutProject(project, DataChangeType.Modified);
        }

        public void InsertOrUpdate(Guid projectId, SetupPose setupPose)
        {
            this.Put(projectId, setupPose.SetupId.ToString(), setupPose);
        }

        public void InsertOrUpdate(Guid projectId, Link link)
        {
            link.ModificationIndex++;
            this.Put(projectId, LinkId(link.FromSetupId, link.ToSetupId), link);
        }

        public void InsertOrUpdate(Tag tag)
        {
            tag.ModificationIndex++;
            this.Put(tag.ProjectId, tag.Id.ToString(), tag);
        }

        public void InsertOrUpdate(Bundle bundle)
        {
            bundle.ModificationIndex++;
            this.Put(bundle.ProjectId, bundle.Id.ToString(), bundle);
        }

        public void InsertOrUpdate(Thumbnail thumbnail)
        {
            this.Put(thumbnail.ProjectId, thumbnail.Id.ToString(), thumbnail);
        }

        public void InsertTagBlob(Tag tag)
        {
            // The blob metadata is stored under its slice id, where `GetBlobSliceStream` looks it
            // up.
            this.Put(tag.ProjectId, tag.Blob.BlobSliceId.ToString(), tag.Blob);
            this.InsertOrUpdate(tag);
        }

        public void InsertThumbnailBlob(Thumbnail thumbnail)
        {
            this.Put(thumbnail.ProjectId, thumbnail.BlobData.BlobSliceId.ToString(), thumbnail.BlobData);
            this.InsertOrUpdate(thumbnail);
        }

        #endregion

        #region Deletes

        public void DeleteProject(Guid projectId, bool deleteBlobs)
        {
            lock (_sync)
            {
                // Overlay entries of the project are dropped, but operations queued for it earlier
                // stay in `_operations` and still run before the project delete.
                _projects[projectId] = null;
                string marker = "|" + projectId + "|";
                foreach (string key in _entities.Keys.Where(k => k.Contains(marker)).ToList())
                {
                    _entities.Remove(key);
                }
                // the project folder holds its blobs, so they go with it
                _operations.Add(() => _impl.DeleteProject(projectId));
                this.Changed(projectId, DataChangeType.Deleted);
            }
        }

        public void DeleteSetup(Guid projectId, Guid setupId, bool deleteBlobs)
        {
            Project project = this.GetExistingProject(projectId);
            // Each result of the setup is removed, along with its blobs when asked, before the
            // setup leaves the project.
            foreach (Result result in this.LoadResults(projectId, setupId, true))
            {
                if (deleteBlobs)
                {
                    this.DeleteBlobsOf(projectId, result);
                }
                this.Remove<Result>(projectId, result.Id.ToString());
            }
            this.Remove<SetupPose>(projectId, setupId.ToString());
            this.Remove<TraverseSetup>(projectId, setupId.ToString());
            project.Setups.RemoveAll(s => s.Id == setupId);
            project.ModificationIndex++;
            this.PutProject(project, DataChangeType.Modified);
        }

        private void DeleteBlobsOf(Guid projectId, Result result)
        {
            // Collects the blobs the result refers to plus every slice listed in its
            // `ResultBlobs`, then deletes each one.
            var blobs = ScanStoreService.BlobsOf(result).ToList();
            ResultBlobs resultBlobs = this.Get<ResultBlobs>(projectId, result.Id.ToString());
            if (resultBlobs != null)
            {
                blobs.AddRange(resultBlobs.Slices.Select(s => s.BlobSliceData));
                this.Remove<ResultBlobs>(projectId, result.Id.ToString());
            }
            foreach (BlobSliceData blob in blobs)
            {
                this.DeleteBlob(projectId, blob);
            }
        }

        private void DeleteBlob(Guid projectId, BlobSliceData blob)
        {
            // A null blob means the entity has none, and nothing is queued.
            if (blob == null)
            {
                return;
            }
            this.Remove<BlobSliceData>(projectId, blob.BlobSliceId.ToString());
            lock (_sync)
            {
                // The blob file and its line index file are deleted only at commit.
                _operations.Add(() =>
                {
                    _impl.DeleteBlob(projectId, blob.Path);
                    _impl.DeleteBlob(projectId, ScanStoreService.LineIndexPath(blob));
                });
            }
        }

        public void DeleteSetupPose(Guid projectId, Guid setupId)
        {
            this.Remove<SetupPose>(projectId, setupId.ToString());
        }

        public void DeleteTag(Guid projectId, Guid tagId)
        {
            // The tag is loaded through the overlay first so that its blob is deleted along with
            // it.
            Tag tag = this.LoadTag(projectId, tagId);
            if (tag != null)
            {
                this.DeleteBlob(projectId, tag.Blob);
            }
            this.Remove<Tag>(projectId, tagId.ToString());
        }

        public void DeleteLink(Guid projectId, Guid fromSetupId, Guid toSetupId)
        {
            this.Remove<Link>(projectId, LinkId(fromSetupId, toSetupId));
        }

        public void DeleteBundle(Guid projectId, Guid bundleId)
        {
            this.Remove<Bundle>(projectId, bundleId.ToString());
        }

        public void DeleteThumbnail(Guid projectId, Guid thumbnailId)
        {
            // As with tags, the thumbnail's blob is deleted along with the thumbnail itself.
            Thumbnail thumbnail = this.LoadThumbnail(projectId, thumbnailId);
            if (thumbnail != null)
            {
                this.DeleteBlob(projectId, thumbnail.BlobData);
            }
            this.Remove<Thumbnail>(projectId, thumbnailId.ToString());
        }

        #endregion

        #region Blobs

        public Stream GetBlobSliceStream(Guid projectId, Guid blobSliceId, bool readOnly)
        {
            // The metadata must be visible to this transaction, either stored or put earlier by
            // `InsertTagBlob` or `InsertThumbnailBlob`.
            BlobSliceData blob = this.Get<BlobSliceData>(projectId, blobSliceId.ToString());
            if (blob == null)
            {
                throw new ArgumentException(string.Format("Blob {0} does not exist", blobSliceId), "blobSliceId");
            }
            // For example, a blob at "a.bin" gets "a.bin.tx" followed by 32 hex digits.
            string tempPath = blob.Path + ".tx" + _id.ToString("N");
            if (readOnly)
            {
                // A reader in this transaction sees its own uncommitted write if the temp file
                // exists, otherwise the committed file.
                return _impl.BlobExists(projectId, tempPath)
                    ? _impl.OpenBlob(projectId, tempPath, false, false)
                    : _impl.OpenBlob(projectId, blob.Path, false, false);
            }
            // True only for a project that this transaction created and the store does not list
            // yet.
            if (this.LoadProject(projectId) != null && !_impl.LoadProjectIds().Contains(projectId))
            {
                // a project inserted in this transaction gets its folder now, for the blob written ahead of commit
                _impl.SaveProject(this.LoadProject(projectId));
            }
            // Each writable open queues another move of the same temp path to the blob's path.
            lock (_sync)
            {
                _tempBlobs.Add(new KeyValuePair<Guid, string>(projectId, tempPath));
                _operations.Add(() => _impl.MoveBlob(projectId, tempPath, blob.Path));
            }
            return _impl.OpenBlob(projectId, tempPath, true, false);
        }

        #endregion
    }
}
