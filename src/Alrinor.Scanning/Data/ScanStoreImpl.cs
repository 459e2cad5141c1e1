/*
 * Keeps projects, their entities and their blobs as files under one data folder per storage
 * location, reading and writing through the injected file system manager. A location is used by
 * lookups only after InitDataPath has stored its path and attached it. Lookups then walk the
 * attached, available locations in enum order and take the first project folder that holds
 * Project.xml. Entities are DataContract XML written through a temporary file, and blobs are raw
 * streams whose paths must stay inside the project folder. Calls that change disk usage refresh
 * the disk info, which raises DiskInfoChanged when any of its four values differs from the last
 * report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The scan store on disk. Layout under the data folder of each <see cref="StorageLocation"/>:
    /// <c>Projects/{projectId}/Project.xml</c> (the project with its setups; its traverses are entities of their own),
    /// <c>Projects/{projectId}/{Kind}/{id}.xml</c> for the other entities (DataContract XML),
    /// and the blobs at the relative path their <see cref="BlobSliceData"/> names inside the project folder.
    /// </summary>
    public class ScanStoreImpl : IScanStoreImpl
    {
        private const string ProjectsFolder = "Projects";
        private const string ProjectFile = "Project.xml";

        private readonly IFileSystemManager _fileSystem;
        /// <summary>
        /// Every root path ever registered, detached locations included; LocationOf maps folders
        /// back to locations through this map.
        /// </summary>
        private readonly Dictionary<StorageLocation, string> _dataPaths = new Dictionary<StorageLocation, string>();
        /// <summary>
        /// The subset of registered locations that lookups consult; DetachLocation removes a
        /// location here but keeps its path.
        /// </summary>
        private readonly HashSet<StorageLocation> _attached = new HashSet<StorageLocation>();
        /// <summary>
        /// Last disk info reported per location, so DiskInfoChanged fires only on a real change.
        /// </summary>
        private readonly Dictionary<StorageLocation, DiskInfo> _lastDiskInfo = new Dictionary<StorageLocation, DiskInfo>();

        public event EventHandler<DiskInfoChangedEventArgs> DiskInfoChanged;

        public ScanStoreImpl(IFileSystemManager fileSystemManager)
        {
            _fileSystem = fileSystemManager;
        }

        #region Locations

        public void InitDataPath(StorageLocation location, string path, bool create)
        {
            // The path is recorded even when the folder cannot be created; IsLocationAvailable
            // then reports false until the directory exists.
            _dataPaths[location] = path;
            if (create && !string.IsNullOrEmpty(path))
            {
                try
                {
                    // Only the Projects subfolder is created, so the location is immediately
                    // usable by SaveProject and LoadProjectIds.
                    _fileSystem.CreateDirectory(Path.Combine(path, ProjectsFolder));
                }
                catch (IOException)
                {
                    // a location whose medium is absent stays unavailable
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
            // Attaching also takes a first disk reading, which always raises DiskInfoChanged
            // because no earlier reading exists for the location.
            this.AttachLocation(location);
        }

        public void AttachLocation(StorageLocation location)
        {
            // A location without a registered path is ignored, so InitDataPath must come before
            // AttachLocation.
            if (_dataPaths.ContainsKey(location))
            {
                _attached.Add(location);
                this.CheckDiskInfo(location);
            }
        }

        public void DetachLocation(StorageLocation location)
        {
            _attached.Remove(location);
            // The refreshed reading is then (false, false, 0, 0), which raises DiskInfoChanged if
            // the location was available before.
            this.CheckDiskInfo(location);
        }

        public bool IsLocationAvailable(StorageLocation location)
        {
            string path;
            // All four checks must hold: attached, path registered, path not empty, and directory
            // present on disk.
            return _attached.Contains(location) && _dataPaths.TryGetValue(location, out path) &&
                   !string.IsNullOrEmpty(path) && _fileSystem.DirectoryExists(path);
        }

        public DiskInfo GetDiskInfo(StorageLocation location)
        {
            // An unavailable location is reported as a zeroed, non-writable DiskInfo rather than
            // by throwing.
            DiskInfo info = this.IsLocationAvailable(location)
                ? _fileSystem.GetDiskInfo(_dataPaths[location])
                : new DiskInfo(false, false, 0, 0);
            this.RaiseIfChanged(location, info);
            return info;
        }

        public void Format(StorageLocation location)
        {
            if (!this.IsLocationAvailable(location))
            {
                throw new InvalidOperationException(string.Format("Storage location {0} is not available", location));
            }
            string projects = Path.Combine(_dataPaths[location], ProjectsFolder);
            // Deletes every project at this location, then recreates the empty Projects folder so
            // the location stays usable.
            _fileSystem.DeleteDirectory(projects);
            _fileSystem.CreateDirectory(projects);
            this.CheckDiskInfo(location);
        }

        private void CheckDiskInfo(StorageLocation location)
        {
            this.GetDiskInfo(location);
        }

        private void RaiseIfChanged(StorageLocation location, DiskInfo info)
        {
            DiskInfo last;
            // A location with no previous reading falls through and raises. For example, BytesFree
            // dropping from 500 to 400 with the other three fields equal still raises, because all
            // four must match to return early.
            if (_lastDiskInfo.TryGetValue(location, out last) && last.Available == info.Available &&
                last.CanWrite == info.CanWrite && last.BytesFree == info.BytesFree && last.TotalBytes == info.TotalBytes)
            {
                return;
            }
            _lastDiskInfo[location] = info;
            // The handler is copied to a local first so a concurrent unsubscribe cannot null it
            // between the check and the call.
            var handler = this.DiskInfoChanged;
            if (handler != null)
            {
                handler(this, new DiskInfoChangedEventArgs(location, info));
            }
        }

        #endregion

        #region Projects

        public Guid[] LoadProjectIds()
        {
            // The same project id can sit under more than one location, for example after
            // CopyProject, so the ids are made distinct.
            return this.ProjectFolders().Select(e => e.Key).Distinct().ToArray();
        }

        public Project LoadProject(Guid projectId)
        {
            string folder = this.FindProjectFolder(projectId);
            if (folder == null)
            {
                return null;
            }
            var project = this.Read<Project>(Path.Combine(folder, ProjectFile));
            if (project != null)
            {
                // The location is derived from where the folder was found, not from the value
                // stored in Project.xml.
                project.Location = this.LocationOf(folder);

                // traverses are stored as entities of their own, so that an update of the project leaves them as they are
                project.Traverses.Clear();
                // Any traverses read from Project.xml are replaced by the Traverse entities,
                // ordered by their Date.
                project.Traverses.AddRange(this.LoadAll<Traverse>(projectId).OrderBy(t => t.Date));
            }
            return project;
        }

        public ProjectInfo LoadProjectInfo(Guid projectId)
        {
            string folder = this.FindProjectFolder(projectId);
            // This loads the full project, traverses included, just to build the summary.
            Project project = this.LoadProject(projectId);
            if (project == null)
            {
                return null;
            }
            // Deleted control points are not counted. DataSetVersion is this assembly's version,
            // not a value read from the stored data.
            return new ProjectInfo(project.Id, project.Name, project.ScannerType)
            {
                Location = project.Location,
                ModificationIndex = project.ModificationIndex,
                Size = _fileSystem.GetDirectorySize(folder),
                NumberOfControlPoints = this.LoadAll<Point>(projectId).Count(p => p.IsControlPoint && !p.IsDeleted),
                DataSetVersion = typeof(ScanStoreImpl).Assembly.GetName().Version
            };
        }

        public void SaveProject(Project project)
        {
            // An existing project keeps its folder whatever project.Location says, so SaveProject
            // never moves a project between locations.
            string folder = this.FindProjectFolder(project.Id);
            if (folder == null)
            {
                StorageLocation location = project.Location;
                // A new project goes to project.Location, which must be attached and have an
                // existing directory.
                if (!this.IsLocationAvailable(location))
                {
                    throw new InvalidOperationException(string.Format("Storage location {0} is not available", location));
                }
                folder = Path.Combine(_dataPaths[location], ProjectsFolder, project.Id.ToString());
                _fileSystem.CreateDirectory(folder);
            }
            // Location is rewritten from the folder actually used, so the caller's object and the
            // stored file agree.
            project.Location = this.LocationOf(folder);
            this.Write(Path.Combine(folder, ProjectFile), project);
            this.CheckDiskInfo(project.Location);
        }

        public void DeleteProject(Guid projectId)
        {
            string folder = this.FindProjectFolder(projectId);
            if (folder != null)
            {
                // The location is resolved before deleting so its disk info can be refreshed
                // afterwards; LocationOf uses only the path strings.
                StorageLocation location = this.LocationOf(folder);
                _fileSystem.DeleteDirectory(folder);
                this.CheckDiskInfo(location);
            }
        }

        #endregion

        #region Entities

        public T Load<T>(Guid projectId, string id) where T : class
        {
            string folder = this.FindProjectFolder(projectId);
            // For example, Load<Point>(p, "42") reads Projects/{p}/Point/42.xml. Null is returned
            // when either the project or the file is missing.
            return folder == null ? null : this.Read<T>(this.EntityPath<T>(folder, id));
        }

        public T[] LoadAll<T>(Guid projectId) where T : class
        {
            string folder = this.FindProjectFolder(projectId);
            if (folder == null)
            {
                return new T[0];
            }
            // The files are sorted ordinally by path so the order is stable. Entries for which
            // Read yields null, such as a file gone between listing and reading, are dropped.
            return _fileSystem.GetFiles(Path.Combine(folder, typeof(T).Name), "*.xml")
                .OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => this.Read<T>(f))
                .Where(e => e != null)
                .ToArray();
        }

        public void Save<T>(Guid projectId, string id, T entity) where T : class
        {
            // This throws when the project folder does not exist, so SaveProject must run before
            // any entity of a new project is saved.
            string folder = this.GetExistingProjectFolder(projectId);
            this.Write(this.EntityPath<T>(folder, id), entity);
        }

        public bool Delete<T>(Guid projectId, string id) where T : class
        {
            string folder = this.FindProjectFolder(projectId);
            if (folder == null)
            {
                return false;
            }
            // Returns false when the project or the file is missing, and true only after a file
            // was actually deleted.
            string path = this.EntityPath<T>(folder, id);
            if (!_fileSystem.FileExists(path))
            {
                return false;
            }
            _fileSystem.DeleteFile(path);
            return true;
        }

        #endregion

        #region Blobs

        public Stream OpenBlob(Guid projectId, string relativePath, bool write, bool append)
        {
            // The caller owns the returned stream and must dispose it. The project must exist;
            // BlobPath rejects paths that leave its folder.
            string path = this.BlobPath(this.GetExistingProjectFolder(projectId), relativePath);
            return write ? _fileSystem.OpenWrite(path, append) : _fileSystem.OpenRead(path);
        }

        public bool DeleteBlob(Guid projectId, string relativePath)
        {
            string folder = this.FindProjectFolder(projectId);
            if (folder == null)
            {
                return false;
            }
            string path = this.BlobPath(folder, relativePath);
            if (!_fileSystem.FileExists(path))
            {
                return false;
            }
            _fileSystem.DeleteFile(path);
            return true;
        }

        public void MoveBlob(Guid projectId, string sourceRelativePath, string destinationRelativePath)
        {
            string folder = this.GetExistingProjectFolder(projectId);
            // Both paths go through BlobPath, so neither the source nor the target can lie outside
            // the project folder.
            _fileSystem.MoveFile(this.BlobPath(folder, sourceRelativePath), this.BlobPath(folder, destinationRelativePath));
        }

        public bool BlobExists(Guid projectId, string relativePath)
        {
            string folder = this.FindProjectFolder(projectId);
            return folder != null && _fileSystem.FileExists(this.BlobPath(folder, relativePath));
        }

        #endregion

        #region Import

        /// <summary>
        /// Copies a project with all its entities and blobs from <paramref name="source"/> into this store's
        /// <paramref name="location"/>. Returns false when the project exists here and <paramref name="overwrite"/> is not set.
        /// </summary>
        public bool ImportProject(Guid projectId, IScanStore source, StorageLocation location, bool overwrite,
            Progress progress, CancellationToken cancellationToken)
        {
            // With overwrite set, the local copy is deleted first; if the source then has no such
            // project, the result is false with the local copy already gone.
            if (this.FindProjectFolder(projectId) != null)
            {
                if (!overwrite)
                {
                    return false;
                }
                this.DeleteProject(projectId);
            }

            Project project = source.GetProject(projectId);
            if (project == null)
            {
                return false;
            }
            project.Location = location;
            // The project is saved before anything else because every later Save needs its folder
            // to exist.
            this.SaveProject(project);
            // Traverses are saved as entities of their own since LoadProject rebuilds the list
            // from them.
            foreach (Traverse traverse in project.Traverses)
            {
                this.Save(projectId, traverse.Id.ToString(), traverse);
            }

            var environmentalCorrection = source.GetCurrentEnvironmentalCorrection(projectId);
            if (environmentalCorrection != null)
            {
                this.Save(projectId, ScanStoreService.EnvironmentalCorrectionId, environmentalCorrection);
            }
            foreach (Point point in source.GetPoints(projectId) ?? new Point[0])
            {
                this.Save(projectId, point.Id.ToString(), point);
            }

            var localSource = source as ScanStoreService;
            // Results are gathered across all setups first, so the progress total equals the
            // number of results.
            var results = project.Setups.SelectMany(s => source.GetResults(projectId, s.Id) ?? new Result[0]).ToArray();
            if (progress != null)
            {
                progress.ResetProgress(results.Length);
            }
            int done = 0;
            foreach (Result result in results)
            {
                // Cancellation is checked once per result; results imported before it stay saved.
                cancellationToken.ThrowIfCancellationRequested();
                this.Save(projectId, result.Id.ToString(), result);
                Activity activity = source.GetActivity(projectId, result.ActivityId);
                if (activity != null)
                {
                    this.Save(projectId, activity.Id.ToString(), activity);
                }
                var blobs = ScanStoreService.BlobsOf(result).ToList();
                // Only a ScanStoreService source exposes its implementation, so ResultBlobs and
                // line index blobs are copied only from such a source.
                if (localSource != null)
                {
                    // a local source also hands over the scan slices it keeps beside the result, with their line index
                    ResultBlobs resultBlobs = localSource.Impl.Load<ResultBlobs>(projectId, result.Id.ToString());
                    if (resultBlobs != null)
                    {
                        this.Save(projectId, result.Id.ToString(), resultBlobs);
                        foreach (ScanSlice slice in resultBlobs.Slices)
                        {
                            blobs.Add(slice.BlobSliceData);
                            string index = ScanStoreService.LineIndexPath(slice.BlobSliceData);
                            if (localSource.Impl.BlobExists(projectId, index))
                            {
                                CopyBlob(localSource.Impl.OpenBlob(projectId, index, false, false), projectId, index);
                            }
                        }
                    }
                }
                // Duplicate slice ids are collapsed within one result, keeping the first. A slice
                // named by two results is copied once for each of them.
                foreach (BlobSliceData blob in blobs.GroupBy(e => e.BlobSliceId).Select(g => g.First()))
                {
                    this.Save(projectId, blob.BlobSliceId.ToString(), blob);
                    CopyBlob(source.GetBlobSliceStream(projectId, blob.BlobSliceId), projectId, blob.Path);
                }
                done++;
                if (progress != null)
                {
                    progress.SetTaskProgress(done);
                }
            }
            return true;
        }

        private void CopyBlob(Stream input, Guid projectId, string relativePath)
        {
            // The input is disposed even when opening the output throws, because it is already
            // held by the outer using.
            using (input)
            using (Stream output = this.OpenBlob(projectId, relativePath, true, false))
            {
                input.CopyTo(output);
            }
        }

        public void CopyProject(Guid projectId, StorageLocation destination, bool cleanDestination, Progress progress,
            CancellationToken cancellationToken)
        {
            string source = this.GetExistingProjectFolder(projectId);
            if (!this.IsLocationAvailable(destination))
            {
                throw new InvalidOperationException(string.Format("Storage location {0} is not available", destination));
            }
            string target = Path.Combine(_dataPaths[destination], ProjectsFolder, projectId.ToString());
            // Copying a project onto its own folder would read and write the same files, so the
            // same full path, compared case-insensitively, returns with nothing done.
            if (string.Equals(Path.GetFullPath(source), Path.GetFullPath(target), StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            if (cleanDestination)
            {
                // Without cleaning, files already at the target that the source lacks are left in
                // place next to the copied ones.
                _fileSystem.DeleteDirectory(target);
            }
            string[] files = Directory.GetFiles(source, "*", SearchOption.AllDirectories);
            if (progress != null)
            {
                progress.ResetProgress(files.Length);
            }
            for (int i = 0; i < files.Length; i++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // For example, with source D:\data\Projects\{id}, the file
                // D:\data\Projects\{id}\Point\7.xml becomes Point\7.xml under the target folder.
                string destinationFile = Path.Combine(target, files[i].Substring(source.Length).TrimStart(Path.DirectorySeparatorChar));
                using (Stream input = _fileSystem.OpenRead(files[i]))
                using (Stream output = _fileSystem.OpenWrite(destinationFile, false))
                {
                    input.CopyTo(output);
                }
                if (progress != null)
                {
                    // Progress counts files, from 1 up to files.Length.
                    progress.SetTaskProgress(i + 1);
                }
            }
            // The source is left in place, so the project then exists in both locations and
            // FindProjectFolder takes the one with the lower enum value.
            this.CheckDiskInfo(destination);
        }

        #endregion

        #region Helpers

        private IEnumerable<KeyValuePair<Guid, string>> ProjectFolders()
        {
            // Locations are visited in ascending enum value, which fixes the order of the yielded
            // folders.
            foreach (StorageLocation location in _attached.OrderBy(e => e))
            {
                if (!this.IsLocationAvailable(location))
                {
                    continue;
                }
                foreach (string folder in _fileSystem.GetDirectories(Path.Combine(_dataPaths[location], ProjectsFolder)))
                {
                    Guid id;
                    // Only folders whose name parses as a Guid and that contain Project.xml count
                    // as projects.
                    if (Guid.TryParse(Path.GetFileName(folder), out id) && _fileSystem.FileExists(Path.Combine(folder, ProjectFile)))
                    {
                        yield return new KeyValuePair<Guid, string>(id, folder);
                    }
                }
            }
        }

        private string FindProjectFolder(Guid projectId)
        {
            foreach (StorageLocation location in _attached.OrderBy(e => e))
            {
                if (!this.IsLocationAvailable(location))
                {
                    continue;
                }
                string folder = Path.Combine(_dataPaths[location], ProjectsFolder, projectId.ToString());
                // The first attached, available location holding Project.xml wins; a folder
                // without that file is treated as absent.
                if (_fileSystem.FileExists(Path.Combine(folder, ProjectFile)))
                {
                    return folder;
                }
            }
            return null;
        }

        private string GetExistingProjectFolder(Guid projectId)
        {
            string folder = this.FindProjectFolder(projectId);
            if (folder == null)
            {
                throw new ArgumentException(string.Format("Project {0} does not exist", projectId), "projectId");
            }
            return folder;
        }

        private StorageLocation LocationOf(string projectFolder)
        {
            foreach (var pair in _dataPaths)
            {
                string root = Path.GetFullPath(Path.Combine(pair.Value, ProjectsFolder));
                // The parent of the project folder is compared with each registered Projects root.
                // A folder under none of them maps to InternalMemory.
                if (string.Equals(Path.GetFullPath(Path.GetDirectoryName(projectFolder)), root, StringComparison.OrdinalIgnoreCase))
                {
                    return pair.Key;
                }
            }
            return StorageLocation.InternalMemory;
        }

        private string EntityPath<T>(string projectFolder, string id)
        {
            // The short type name is the folder, so entities of one type share a subfolder, such
            // as Traverse/{id}.xml.
            return Path.Combine(projectFolder, typeof(T).Name, id + ".xml");
        }

        private string BlobPath(string projectFolder, string relativePath)
        {
            // Both separators are normalised and the leading one trimmed so that "/Scans/a.bin"
            // stays relative; a rooted second argument would make Path.Combine drop the project
            // folder.
            string relative = relativePath.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar)
                .TrimStart(Path.DirectorySeparatorChar);
            string full = Path.GetFullPath(Path.Combine(projectFolder, relative));
            // After ".." segments are resolved by GetFullPath, a path such as "..\other\x" no
            // longer starts with the project folder and is rejected.
            if (!full.StartsWith(Path.GetFullPath(projectFolder), StringComparison.Ordinal))
            {
                throw new ArgumentException("Blob path leaves the project folder", "relativePath");
            }
            return full;
        }

        private T Read<T>(string path) where T : class
        {
            if (!_fileSystem.FileExists(path))
            {
                return null;
            }
            using (Stream stream = _fileSystem.OpenRead(path))
            {
                // The serializer is built for the requested T, so an entity must be read with the
                // same type it was saved as.
                return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
            }
        }

        private void Write<T>(string path, T entity)
        {
            // written to a temporary file first so a failure leaves the previous version
            string temp = path + ".tmp";
            using (Stream stream = _fileSystem.OpenWrite(temp, false))
            {
                new DataContractSerializer(typeof(T)).WriteObject(stream, entity);
            }
            // Only the move replaces the target, so a failed serialisation leaves just a stray
            // .tmp file.
            _fileSystem.MoveFile(temp, path);
        }

        #endregion
    }
}
