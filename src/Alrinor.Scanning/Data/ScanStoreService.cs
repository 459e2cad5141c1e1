/*
 * Serves the scan store contract on top of an injected storage implementation, which does all
 * persisting, while this class keeps related records in step: a project's setup list, station
 * point copies, modification counter, result blobs and measured points. Long jobs such as import,
 * clone and full format run on the thread pool through StartTask, which files a Progress and a
 * CancellationTokenSource under a fresh Guid so that GetProgress and Cancel can find them later.
 * Those two tables and the open-blob table are shared by concurrent calls and are only touched
 * under one lock. Scan blobs are read in three steps: OpenScanBlob loads the line index and
 * returns a handle, GetLineStream reads lines through it, and CloseScanBlob drops it. Deleting a
 * setup removes its results, and deleting a result removes its blobs, their index blobs and their
 * records before the result record itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// <see cref="IScanStore"/> on an <see cref="IScanStoreImpl"/>; hosted over net.tcp by <see cref="ScanStoreServiceHost"/>.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ScanStoreService : IScanStore
    {
        /// <summary>
        /// Key of the single stored environmental correction per project;
        /// GetCurrentEnvironmentalCorrection reads under it and Update(projectId, correction)
        /// overwrites it.
        /// </summary>
        internal const string EnvironmentalCorrectionId = "Current";

        private readonly IScanStoreImpl _impl;
        /// <summary>
        /// The service is a single instance called concurrently, so the three dictionaries below
        /// are read and written only inside lock blocks on this object.
        /// </summary>
        private readonly object _sync = new object();
        /// <summary>
        /// Handles issued by OpenScanBlob; an entry lives until CloseScanBlob removes it, and
        /// GetLineStream fails for any handle not in here.
        /// </summary>
        private readonly Dictionary<Guid, OpenBlob> _openBlobs = new Dictionary<Guid, OpenBlob>();
        /// <summary>
        /// Filled by StartTask before its task starts, so GetProgress can answer for a token as
        /// soon as it is returned.
        /// </summary>
        private readonly Dictionary<Guid, Progress> _progress = new Dictionary<Guid, Progress>();
        /// <summary>
        /// Filled by StartTask together with the progress entry; Cancel only signals the source,
        /// and the work must observe the token itself.
        /// </summary>
        private readonly Dictionary<Guid, CancellationTokenSource> _cancellation = new Dictionary<Guid, CancellationTokenSource>();

        public event EventHandler<DiskInfoChangedEventArgs> DiskInfoChanged;

        public ScanStoreService(IScanStoreImpl scanStoreImpl)
        {
            _impl = scanStoreImpl;
            // Re-raises the implementation's event with this service as sender; the handler is
            // copied to a local first, so a subscriber leaving between the null check and the call
            // cannot cause a NullReferenceException.
            _impl.DiskInfoChanged += (sender, e) =>
            {
                var handler = this.DiskInfoChanged;
                if (handler != null)
                {
                    handler(this, e);
                }
            };
        }

        internal IScanStoreImpl Impl
        {
            get { return _impl; }
        }

        #region Helpers shared with the other store classes

        /// <summary>The blobs a result names itself: pictures, LWPO slices and scan slices.</summary>
        internal static IEnumerable<BlobSliceData> BlobsOf(Result result)
        {
            // The three type checks are independent rather than else-if, and the method is a lazy
            // iterator, so nothing is read until the caller enumerates; null entries and entries
            // without blob data are skipped.
            var imageResult = result as ImageScanResult;
            if (imageResult != null)
            {
                foreach (Picture picture in imageResult.Pictures.Where(p => p != null && p.Blob != null))
                {
                    yield return picture.Blob;
                }
            }
            var rangeResult = result as RangeScanResult;
            if (rangeResult != null && rangeResult.Lwpos != null)
            {
                foreach (Lwpo lwpo in rangeResult.Lwpos.Values.Where(l => l != null && l.BlobSliceData != null))
                {
                    yield return lwpo.BlobSliceData;
                }
            }
            var targetResult = result as TargetScanResult;
            if (targetResult != null && targetResult.ScanSlices != null)
            {
                foreach (ScanSlice slice in targetResult.ScanSlices.Where(s => s != null && s.BlobSliceData != null))
                {
                    yield return slice.BlobSliceData;
                }
            }
        }

        /// <summary>
        /// A blob's line index is kept as a second blob beside it; for example the path "scans/a"
        /// gives the index "scans/a.idx". Deletion and OpenScanBlob both find the index this way.
        /// </summary>
        internal static string LineIndexPath(BlobSliceData blob)
        {
            return blob.Path + ".idx";
        }

        /// <summary>Puts the setup in place of the project's setup of the same id, or adds it.</summary>
        internal static void ReplaceOrAddSetup(Project project, Setup setup)
        {
            // Changes only the project in memory; the caller has to save the project for the
            // change to persist.
            int index = project.Setups.FindIndex(s => s.Id == setup.Id);
            if (index >= 0)
            {
                project.Setups[index] = setup;
            }
            else
            {
                project.Setups.Add(setup);
            }
        }

        internal static string[] LocalAddresses()
        {
            try
            {
                // Both IPv4 and IPv6 addresses of the host are returned as text; if name
                // resolution throws a SocketException, the loopback address is returned on its
                // own.
                return Dns.GetHostAddresses(Dns.GetHostName())
                    .Where(a => a.AddressFamily == AddressFamily.InterNetwork || a.AddressFamily == AddressFamily.InterNetworkV6)
                    .Select(a => a.ToString())
                    .ToArray();
            }
            catch (SocketException)
            {
                return new[] { IPAddress.Loopback.ToString() };
            }
        }

        /// <summary>
        /// Returns the token at once while the work runs on the thread pool; the work's exceptions
        /// never reach the caller and are turned into the progress Info text instead.
        /// </summary>
        private Guid StartTask(Action<Progress, CancellationToken> work)
        {
            var token = Guid.NewGuid();
            var progress = new Progress();
            var cancellation = new CancellationTokenSource();
            // Registered before Task.Run, so a caller polling right after getting the token never
            // misses the entry.
            lock (_sync)
            {
                _progress[token] = progress;
                _cancellation[token] = cancellation;
            }
            Task.Run(() =>
            {
                try
                {
                    work(progress, cancellation.Token);
                    progress.Info = "Finished";
                }
                catch (OperationCanceledException)
                {
                    progress.Info = "Cancelled";
                }
                catch (Exception ex)
                {
                    progress.Info = "Error: " + ex.Message;
                }
                finally
                {
                    // Runs after success, cancel or error alike and moves progress to TaskEnd when
                    // that is set, otherwise sets the current value again; for example TaskEnd 10
                    // with progress 4 at a failure leaves progress at 10.
                    progress.SetTaskProgress(progress.TaskEnd ?? progress.TaskProgress);
                }
            });
            return token;
        }

        /// <summary>
        /// For updates that must act on a stored project: a missing project throws an
        /// ArgumentException naming projectId instead of creating one.
        /// </summary>
        private Project GetExistingProject(Guid projectId)
        {
            Project project = _impl.LoadProject(projectId);
            if (project == null)
            {
                throw new ArgumentException(string.Format("Project {0} does not exist", projectId), "projectId");
            }
            return project;
        }

        /// <summary>
        /// Joins the blobs named inside the result with those in its separate ResultBlobs record,
        /// which is stored under the result id. Each blob then loses its data, its index blob and
        /// its BlobSliceData record.
        /// </summary>
        private void DeleteResultBlobs(Guid projectId, Result result)
        {
            var blobs = BlobsOf(result).ToList();
            ResultBlobs resultBlobs = _impl.Load<ResultBlobs>(projectId, result.Id.ToString());
            if (resultBlobs != null)
            {
                blobs.AddRange(resultBlobs.Slices.Select(s => s.BlobSliceData));
                _impl.Delete<ResultBlobs>(projectId, result.Id.ToString());
            }
            foreach (BlobSliceData blob in blobs)
            {
                _impl.DeleteBlob(projectId, blob.Path);
                _impl.DeleteBlob(projectId, LineIndexPath(blob));
                _impl.Delete<BlobSliceData>(projectId, blob.BlobSliceId.ToString());
            }
        }

        #endregion

        #region IScanStore

        /// <summary>
        /// Returns the host's address strings from LocalAddresses, not full URIs.
        /// </summary>
        public string[] GetUri()
        {
            return LocalAddresses();
        }

        /// <summary>
        /// Issues a random challenge.
        /// </summary>
        public string GetChallengeForAuthentication()
        {
            // Sixteen bytes from the cryptographic generator, which Base64 turns into a
            // 24-character string; the challenge is not stored here.
            var bytes = new byte[16];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            return Convert.ToBase64String(bytes);
        }

        public ProjectInfo[] GetProjects()
        {
            // Ids whose info loads as null are dropped, not returned as null entries.
            return _impl.LoadProjectIds().Select(id => _impl.LoadProjectInfo(id)).Where(p => p != null).ToArray();
        }

        public ProjectInfo GetProjectInfo(Guid projectId)
        {
            return _impl.LoadProjectInfo(projectId);
        }

        public Project GetProject(Guid projectId)
        {
            return _impl.LoadProject(projectId);
        }

        public Guid ImportProject(Guid projectId, IScanStore sourceScanStore)
        {
            // Always imports into internal memory; the call returns the task token and the import
            // itself goes on in the background.
            return this.StartTask((progress, token) =>
                _impl.ImportProject(projectId, sourceScanStore, StorageLocation.InternalMemory, true, progress, token));
        }

        public void CloneProject(Guid projectId, StorageLocation destLocation, bool cleanDestination, out Guid progressToken,
            out Guid subProgressToken)
        {
            progressToken = this.StartTask((progress, token) =>
                _impl.CopyProject(projectId, destLocation, cleanDestination, progress, token));
            // The copy runs as one task, so both out tokens are the same Guid.
            subProgressToken = progressToken;
        }

        public Progress GetProgress(Guid token)
        {
            // Returns null for a token this instance never issued.
            lock (_sync)
            {
                Progress progress;
                return _progress.TryGetValue(token, out progress) ? progress : null;
            }
        }

        public void Cancel(Guid token)
        {
            // An unknown token is ignored silently.
            lock (_sync)
            {
                CancellationTokenSource cancellation;
                if (_cancellation.TryGetValue(token, out cancellation))
                {
                    cancellation.Cancel();
                }
            }
        }

        public Setup InitProject(string projectName, string description, string stationId, SystemInfo systemInfo, GpsPosition lastGpsPosition)
        {
            // Loads every project to look for an exact, case-sensitive name match, and the first
            // one found is reused; only when none matches is a new project made.
            Project project = _impl.LoadProjectIds().Select(id => _impl.LoadProject(id))
                .FirstOrDefault(p => p != null && p.Name == projectName);
            if (project == null)
            {
                project = new Project { Name = projectName, Description = description };
            }
            // Each call adds a new standard setup on a station point built from stationId, even
            // when the project already existed; the point is saved as its own record as well as
            // inside the setup.
            var stationPoint = new Point(stationId, project.Id, CoordinateType.Unknown, 0, 0, 0);
            Setup setup = project.AddStdSetup(stationPoint, systemInfo.SerialNr, systemInfo.InstrumentType, systemInfo.FirmwareNr,
                lastGpsPosition, 0, 0, 0, 0);
            // Saved directly on the implementation, so unlike Update(Project) this does not raise
            // ModificationIndex.
            _impl.SaveProject(project);
            _impl.Save(project.Id, stationPoint.Id.ToString(), stationPoint);
            return setup;
        }

        public Result[] GetResults(Guid projectId, Guid setupId)
        {
            // Loads all results of the project and filters them in memory; the order by Begin is
            // what the indices in GetListedResults refer to.
            return _impl.LoadAll<Result>(projectId).Where(r => r.SetupId == setupId).OrderBy(r => r.Begin).ToArray();
        }

        public Result[] GetResults(Setup setup)
        {
            return this.GetResults(setup.ProjectId, setup.Id);
        }

        public Result[] GetListedResults(Guid projectId, Guid setupId, int[] resultIds)
        {
            Result[] results = this.GetResults(projectId, setupId);
            // resultIds are positions in the Begin-ordered list, not ids: with three results, [2,
            // 5, 0] gives results 2 and 0, because 5 is out of range and dropped. A repeated index
            // repeats its result.
            return resultIds.Where(i => i >= 0 && i < results.Length).Select(i => results[i]).ToArray();
        }

        public int GetNoOfResults(Guid projectId, Guid setupId)
        {
            return this.GetResults(projectId, setupId).Length;
        }

        public Setup GetSetup(Guid projectId, Guid setupId)
        {
            Project project = _impl.LoadProject(projectId);
            // Null when either the project or the setup is missing.
            return project == null ? null : project.Setups.FirstOrDefault(s => s.Id == setupId);
        }

        public Matrix GetSetupPose(Guid projectId, Guid setupId)
        {
            SetupPose pose = _impl.Load<SetupPose>(projectId, setupId.ToString());
            // Poses are stored under the setup id; no pose gives null.
            return pose == null ? null : pose.Pose;
        }

        public Activity GetActivity(Guid projectId, Guid activityId)
        {
            return _impl.Load<Activity>(projectId, activityId.ToString());
        }

        public Point[] GetPoints(Guid projectId)
        {
            return _impl.LoadAll<Point>(projectId);
        }

        public Point GetPoint(Guid projectId, Guid pointId)
        {
            return _impl.Load<Point>(projectId, pointId.ToString());
        }

        public string CreateUniquePointName(Guid projectId, string prefix)
        {
            // Looks at every point name, deleted points included, when picking the next free
            // numbered name.
            return Project.NextNumberedName(prefix, this.GetPoints(projectId).Select(p => p.Name));
        }

        public EnvironmentalCorrection GetCurrentEnvironmentalCorrection(Guid projectId)
        {
            // When nothing is stored, the LSA correction is returned; nothing is saved by this.
            return _impl.Load<EnvironmentalCorrection>(projectId, EnvironmentalCorrectionId) ?? EnvironmentalCorrection.LsaCorrection;
        }

        public void Update(Project project)
        {
            // Each save through this overload raises ModificationIndex by one.
            project.ModificationIndex++;
            _impl.SaveProject(project);
        }

        public void Update(Point point)
        {
            _impl.Save(point.ProjectId, point.Id.ToString(), point);
        }

        public void Update(Point[] points)
        {
            foreach (Point point in points)
            {
                this.Update(point);
            }
        }

        public void Update(Result result)
        {
            _impl.Save(result.ProjectId, result.Id.ToString(), result);
        }

        public void Update(Result[] results)
        {
            foreach (Result result in results)
            {
                this.Update(result);
            }
        }

        public void Update(Setup setup)
        {
            // Throws if the project is missing; the setup then replaces the one of the same id or
            // is appended.
            Project project = this.GetExistingProject(setup.ProjectId);
            ReplaceOrAddSetup(project, setup);
            // The station point is also saved as its own point record, so GetPoint sees the same
            // data the setup holds.
            if (setup.StationPoint != null)
            {
                _impl.Save(setup.ProjectId, setup.StationPoint.Id.ToString(), setup.StationPoint);
            }
            this.Update(project);
        }

        public void Update(Guid projectId, EnvironmentalCorrection environmentalCorrection)
        {
            _impl.Save(projectId, EnvironmentalCorrectionId, environmentalCorrection);
        }

        public void Update(Guid projectId, UserIntensityMap userIntensityMap)
        {
            // Keyed by the map's result id, so each result has at most one stored map and a later
            // save replaces it.
            _impl.Save(projectId, userIntensityMap.ResultId.ToString(), userIntensityMap);
        }

        public void SaveSetup(CalculateSetupResult setupResult, Tuple<TargetScanResult, Point>[] backsights)
        {
            // Backsight scans and points are saved first, then the setup, which also saves the
            // project, and last the calculation; the cast picks the Result overload of Update.
            foreach (var backsight in backsights)
            {
                this.Update(backsight.Item1);
                this.Update(backsight.Item2);
            }
            this.Update(setupResult.Setup);
            this.Update((Result)setupResult);
        }

        public Backsight[] GetBacksights(Guid projectId, Guid setupId)
        {
            // Among successful calculations with backsights, the one latest in Begin order wins;
            // with none, an empty array is returned rather than null.
            CalculateSetupResult calculation = this.GetResults(projectId, setupId).OfType<CalculateSetupResult>()
                .LastOrDefault(r => r.State == ResultState.Success && r.Backsights != null);
            return calculation == null ? new Backsight[0] : calculation.Backsights;
        }

        /// <summary>
        /// Renames the point and the copies of it that the project's setups hold as their station point.
        /// </summary>
        public void ChangePointName(Guid projectId, Guid pointId, string name)
        {
            Point point = this.GetPoint(projectId, pointId);
            // A missing point throws before anything is written.
            if (point == null)
            {
                throw new ArgumentException(string.Format("Point {0} does not exist", pointId), "pointId");
            }
            point.Name = name;
            this.Update(point);
            Project project = this.GetExistingProject(projectId);
            // Setups hold their own copies of the station point, so these copies are renamed too;
            // the project is saved only when a copy matched.
            var stations = project.Setups.Where(s => s.StationPoint != null && s.StationPoint.Id == pointId).ToList();
            if (stations.Count > 0)
            {
                stations.ForEach(s => s.StationPoint.Name = name);
                this.Update(project);
            }
        }

        public void Update(Traverse traverse)
        {
            // Only checks that the project exists; the loaded project is not used.
            this.GetExistingProject(traverse.ProjectId);
            _impl.Save(traverse.ProjectId, traverse.Id.ToString(), traverse);
        }

        public void DeleteTraverse(Guid projectId, Guid traverseId)
        {
            _impl.Delete<Traverse>(projectId, traverseId.ToString());
        }

        /// <summary>
        /// A station stands on a known point when the foresight of the station before was measured to one
        /// (see <see cref="Traverse.IsCurrentStationControlPoint"/>). Its foresight and sideshots are the points
        /// named as the targets of its target scans that are not backsights.
        /// </summary>
        public TraverseStation[] GetTraverseStations(Traverse traverse)
        {
            Guid projectId = traverse.ProjectId;
            // Deleted points are left out so names resolve to live points; when several live
            // points share a name, pointNamed takes the last.
            Point[] points = this.GetPoints(projectId).Where(p => !p.IsDeleted).ToArray();
            Func<string, Point> pointNamed = name => points.LastOrDefault(p => p.Name == name);
            // A station index can have several traverse setups, and only the last for each index
            // is used: entries (0,A), (1,B), (1,C), (2,D) give A, C, D in index order.
            TraverseSetup[] lastSetups = traverse.TraverseSetups.GroupBy(e => e.StationIdx).OrderBy(g => g.Key).Select(g => g.Last()).ToArray();

            var stations = new List<TraverseStation>();
            for (int i = 0; i < lastSetups.Length; i++)
            {
                TraverseSetup traverseSetup = lastSetups[i];
                Setup setup = this.GetSetup(projectId, traverseSetup.SetupId);
                if (setup == null)
                {
                    // Skipping a missing setup does not shift i, so the last flag and the
                    // neighbour check below still look at the neighbours in lastSetups.
                    continue;
                }
                // The stored point record is taken over the setup's copy when there is one, so
                // later renames and coordinates show up.
                Point stationPoint = setup.StationPoint == null ? null : points.FirstOrDefault(p => p.Id == setup.StationPoint.Id) ?? setup.StationPoint;
                Backsight[] backsights = this.GetBacksights(projectId, setup.Id);
                // Guid.Empty means no foresight; a stored result that is not a target scan also
                // gives null.
                var foresightScan = traverseSetup.ForesightResultId == Guid.Empty
                    ? null
                    : _impl.Load<Result>(projectId, traverseSetup.ForesightResultId.ToString()) as TargetScanResult;
                var backsightScanIds = new HashSet<Guid>(backsights.Where(b => b.Scan != null).Select(b => b.Scan.Id));
                // Sideshots are target scans with a target and a center that are neither
                // backsights nor the foresight, mapped through the target id used as a point name;
                // unmatched names are dropped and each point is kept once.
                IEnumerable<Point> sideshots = this.GetResults(projectId, setup.Id).OfType<TargetScanResult>()
                    .Where(r => r.Target != null && r.Center != null && !backsightScanIds.Contains(r.Id) && (foresightScan == null || r.Id != foresightScan.Id))
                    .Select(r => pointNamed(r.Target.Id))
                    .Where(p => p != null)
                    .GroupBy(p => p.Id).Select(g => g.First());
                // The station must directly follow the previous entry: with indices 0, 1, 3,
                // station 3 is never on a known point, because the entry before it is 1.
                bool onKnownPoint = i > 0 && lastSetups[i - 1].StationIdx == traverseSetup.StationIdx - 1 && lastSetups[i - 1].ForesightSentMeasurements;
                stations.Add(new TraverseStation(
                    traverseSetup.StationIdx,
                    i == lastSetups.Length - 1,
                    onKnownPoint,
                    setup,
                    stationPoint,
                    backsights,
                    backsights.Where(b => b.Target != null).Select(b => pointNamed(b.Target.Id)).Where(p => p != null),
                    foresightScan,
                    foresightScan == null || foresightScan.Target == null ? null : pointNamed(foresightScan.Target.Id),
                    sideshots));
            }
            return stations.ToArray();
        }

        public bool ChangeTraverseInstrumentHeight(Guid projectId, Guid setupId, double instrumentHeight)
        {
            Setup setup = this.GetSetup(projectId, setupId);
            // The height check is an exact double comparison; false means nothing was written.
            if (setup == null || setup.HeightOverPoint == instrumentHeight)
            {
                return false;
            }
            setup.HeightOverPoint = instrumentHeight;
            this.Update(setup);
            Result[] results = this.GetResults(projectId, setupId);
            // Calculations are changed with the new height and saved before the backsight set is
            // read again from the saved results.
            foreach (CalculateSetupResult calculation in results.OfType<CalculateSetupResult>().Where(r => r.Setup != null && r.Backsights != null))
            {
                calculation.ChangeInstrumentHeight(instrumentHeight);
                this.Update(calculation);
            }
            var backsightScanIds = new HashSet<Guid>(this.GetBacksights(projectId, setupId).Where(b => b.Scan != null).Select(b => b.Scan.Id));
            foreach (TargetScanResult scan in results.OfType<TargetScanResult>())
            {
                // Only scans that are not backsights pass their new center on to a measured point.
                this.RenewTargetCenter(setup, scan, !backsightScanIds.Contains(scan.Id));
            }
            return true;
        }

        public bool ChangeTraverseTargetHeight(Guid projectId, Guid targetScanResultId, double targetHeight)
        {
            var scan = _impl.Load<Result>(projectId, targetScanResultId.ToString()) as TargetScanResult;
            Setup setup = scan == null ? null : this.GetSetup(projectId, scan.SetupId);
            // False, with nothing written, when the result is not a target scan, has no target or
            // setup, or already has this height.
            if (setup == null || scan.Target == null || scan.Target.Height == targetHeight)
            {
                return false;
            }
            scan.Target.Height = targetHeight;
            bool isBacksight = false;
            // The scan counts as a backsight when any successful or failed calculation of its
            // setup lists it; each such calculation gets the new target height and is saved.
            foreach (CalculateSetupResult calculation in this.GetResults(projectId, scan.SetupId).OfType<CalculateSetupResult>()
                .Where(r => r.Setup != null && r.Backsights != null && r.Backsights.Any(b => b.Scan != null && b.Scan.Id == scan.Id)))
            {
                calculation.ChangeTargetHeight(scan.Target.Id, targetHeight);
                this.Update(calculation);
                isBacksight = true;
            }
            // The new height reaches storage through the scan save inside RenewTargetCenter.
            this.RenewTargetCenter(setup, scan, !isBacksight);
            return true;
        }

        /// <summary>
        /// Renews the center of the target scan from the setup; the point a foresight or sideshot measured
        /// gets the new center as its last measured coordinate.
        /// </summary>
        private void RenewTargetCenter(Setup setup, TargetScanResult scan, bool measuresPoint)
        {
            // The center is computed again from the setup and the scan saved before any point is
            // touched, so the scan is updated even when no point gets a coordinate.
            scan.UpdateCenterCoordinates(setup);
            this.Update(scan);
            if (!measuresPoint || scan.Center == null || scan.Target == null)
            {
                return;
            }
            // Matches the last live point whose name equals the target id, and adds a coordinate
            // only if it is a measured point.
            Point point = this.GetPoints(scan.ProjectId).LastOrDefault(p => !p.IsDeleted && p.Name == scan.Target.Id);
            if (point != null && point.IsMeasuredPoint)
            {
                point.AddCoordinate(scan.Center);
                this.Update(point);
            }
        }

        public void DeleteProject(Guid projectId)
        {
            _impl.DeleteProject(projectId);
        }

        public void DeleteResult(Guid projectId, Guid resultId)
        {
            // A missing result is a no-op.
            Result result = _impl.Load<Result>(projectId, resultId.ToString());
            if (result != null)
            {
                this.DeleteResult(result);
            }
        }

        public void DeleteResult(Result result)
        {
            // Blobs go first; if deleting one throws, the result record stays and still names its
            // blobs.
            this.DeleteResultBlobs(result.ProjectId, result);
            _impl.Delete<Result>(result.ProjectId, result.Id.ToString());
        }

        public void DeleteSetup(Setup setup)
        {
            // Each result of the setup is deleted with its blobs before the setup's pose and
            // traverse setup records, both keyed by the setup id.
            foreach (Result result in this.GetResults(setup.ProjectId, setup.Id))
            {
                this.DeleteResult(result);
            }
            _impl.Delete<SetupPose>(setup.ProjectId, setup.Id.ToString());
            _impl.Delete<TraverseSetup>(setup.ProjectId, setup.Id.ToString());
            // The project is saved through Update(Project), raising its ModificationIndex; the
            // station point record is not touched.
            Project project = _impl.LoadProject(setup.ProjectId);
            if (project != null)
            {
                project.RemoveSetup(setup);
                this.Update(project);
            }
        }

        public void DeletePoint(Point point, bool deleteUnusedCoordinates)
        {
            // The record is removed only when asked and CanDelete allows it; otherwise the point
            // is marked deleted and saved, and the filters on IsDeleted hide it.
            if (deleteUnusedCoordinates && point.CanDelete)
            {
                _impl.Delete<Point>(point.ProjectId, point.Id.ToString());
                return;
            }
            point.Delete();
            this.Update(point);
        }

        public Stream GetBlobSliceStream(Guid projectId, Guid blobSliceId)
        {
            // Throws when the record is missing; the returned stream is not disposed here, so the
            // caller closes it.
            BlobSliceData blob = _impl.Load<BlobSliceData>(projectId, blobSliceId.ToString());
            if (blob == null)
            {
                throw new ArgumentException(string.Format("Blob {0} does not exist", blobSliceId), "blobSliceId");
            }
            return _impl.OpenBlob(projectId, blob.Path, false, false);
        }

        /// <summary>
        /// Opens the scan slice of one session of a result (the first face's, 0, unless asked) for reading line by line.
        /// </summary>
        public Guid OpenScanBlob(Guid projectId, Guid resultId, int session = 0)
        {
            // Returns Guid.Empty rather than throwing when the result has no ResultBlobs record or
            // no slice of that session.
            ResultBlobs resultBlobs = _impl.Load<ResultBlobs>(projectId, resultId.ToString());
            ScanSlice slice = resultBlobs == null ? null : resultBlobs.Slices.FirstOrDefault(s => s.Session == session);
            if (slice == null)
            {
                return Guid.Empty;
            }
            var entries = new List<LineIndexEntry>();
            string indexPath = LineIndexPath(slice.BlobSliceData);
            // Without an index blob the handle still opens, but with no entries, so every
            // GetLineStream on it throws ArgumentOutOfRangeException.
            if (_impl.BlobExists(projectId, indexPath))
            {
                using (var reader = new BinaryReader(_impl.OpenBlob(projectId, indexPath, false, false)))
                {
                    // The record count is rounded down: if RecordSize were 16, a 100-byte index
                    // gives six entries and the last four bytes are ignored.
                    long count = reader.BaseStream.Length / LineIndexEntry.RecordSize;
                    for (long i = 0; i < count; i++)
                    {
                        entries.Add(LineIndexEntry.Read(reader));
                    }
                }
            }
            var handle = Guid.NewGuid();
            lock (_sync)
            {
                // The index is read once here; entries added to the index later are not seen
                // through this handle.
                _openBlobs[handle] = new OpenBlob(projectId, slice.BlobSliceData, entries.ToArray());
            }
            return handle;
        }

        /// <summary>
        /// Reads one line of an opened scan blob. Header and footer chunks share a line number with a
        /// line; the longest chunk of that number is the line.
        /// </summary>
        public Stream GetLineStream(Guid blobHandle, int lineNumber)
        {
            OpenBlob blob;
            // Only the lookup is locked; the blob read below happens outside the lock so other
            // calls are not held up by disk I/O.
            lock (_sync)
            {
                if (!_openBlobs.TryGetValue(blobHandle, out blob))
                {
                    throw new ArgumentException("Unknown scan blob handle", "blobHandle");
                }
            }
            var candidates = blob.Lines.Where(e => e.LineNumber == lineNumber).ToArray();
            if (candidates.Length == 0)
            {
                throw new ArgumentOutOfRangeException("lineNumber", lineNumber, "No such line in the scan blob");
            }
            // A header of 64 bytes, a line of 4096 and a footer of 32 with one number give the
            // 4096-byte chunk; on equal sizes the stable sort keeps the first in index order.
            LineIndexEntry entry = candidates.OrderByDescending(e => e.Size).First();
            var data = new byte[entry.Size];
            using (Stream stream = _impl.OpenBlob(blob.ProjectId, blob.Blob.Path, false, false))
            {
                stream.Position = entry.Offset;
                int read = 0;
                // Read may return fewer bytes than asked, so it loops until the chunk is full, and
                // a zero read means the blob ended early.
                while (read < data.Length)
                {
                    int n = stream.Read(data, read, data.Length - read);
                    if (n <= 0)
                    {
                        throw new EndOfStreamException("Scan blob shorter than its line index");
                    }
                    read += n;
                }
            }
            // The stream wraps a private copy of the bytes and cannot be written.
            return new MemoryStream(data, false);
        }

        public void CloseScanBlob(Guid blobHandle)
        {
            lock (_sync)
            {
                // Removing an unknown handle does nothing.
                _openBlobs.Remove(blobHandle);
            }
        }

        /// <summary>
        /// Previews of imaging results are the stored picture; range and target previews are intensity images (BMP,
        /// see <see cref="BitmapImage"/>) of the scan's lines, one column per line and one row per elevation, fitted
        /// into the request's size.
        /// </summary>
        public Preview GetPreview(PreviewRequest request)
        {
            var rangeResult = request.Result as RangeScanResult;
            if (rangeResult != null)
            {
                return this.CreateLinePreview(rangeResult, this.GetLines(rangeResult, Tuple.Create(false, false, false, 0), null, true, false), request);
            }
            var targetResult = request.Result as TargetScanResult;
            if (targetResult != null)
            {
                // Face II of a target scan is session 1; every other face request reads session 0.
                int session = request.Face == Face.Face2 ? 1 : 0;
                return this.CreateLinePreview(targetResult, this.GetLines(targetResult, session, Tuple.Create(false, false, false, 0), null, true), request);
            }
            var imagingResult = request.Result as ImageScanResult;
            if (imagingResult == null)
            {
                throw new NotSupportedException("No preview for " + request.Result.GetType().Name);
            }
            // A missing picture or one without a blob gives null; result types other than the
            // three handled throw NotSupportedException.
            Picture picture = imagingResult.Pictures.FirstOrDefault(p => p != null && p.Index == request.Index);
            if (picture == null || picture.Blob == null)
            {
                return null;
            }
            using (Stream stream = this.GetBlobSliceStream(imagingResult.ProjectId, picture.Blob.BlobSliceId))
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                // The picture bytes go out as stored, with no window and zoom 1.0.
                return new Preview(buffer.ToArray(), picture.Width, picture.Height, null, 1.0);
            }
        }

        private Preview CreateLinePreview(ScanResult result, IEnumerable<IDecompressedLine> decodedLines, PreviewRequest request)
        {
            List<IDecompressedLine> lines = decodedLines.ToList();
            // At most one column per line and at least one column: 1000 lines with MaxWidth 250
            // give 250 columns, and column x shows line x*1000/250, that is every fourth line.
            int width = Math.Max(1, Math.Min(request.MaxWidth > 0 ? request.MaxWidth : lines.Count, lines.Count));
            int height = Math.Max(1, Math.Min(request.MaxHeight > 0 ? request.MaxHeight : result.NumEl, result.NumEl));
            var bitmap = new BitmapImage(width, height);
            // With no lines the loop does not run and a blank 1x1 bitmap is returned.
            for (int x = 0; x < width && lines.Count > 0; ++x)
            {
                IDecompressedLine line = lines[(int)((long)x * lines.Count / width)];
                for (int y = 0; y < height; ++y)
                {
                    // Row 0 is the top of the window; face II lines run from the top down.
                    int fromBottom = (int)((long)(height - 1 - y) * line.NumPointInLine / height);
                    int index = line.LineFace == Face.Face2 ? line.NumPointInLine - 1 - fromBottom : fromBottom;
                    float intensity = line.Intensity[index];
                    // Negative intensities are skipped and keep the bitmap's initial pixel; values
                    // above 1 are clamped, so the level stays within 0 to 255 for the colour maps.
                    if (intensity >= 0)
                    {
                        var level = (byte)(Math.Min(intensity, 1f) * 255);
                        bitmap.DrawPixel(x, y, ImageUtils.IntensityMapRed[level], ImageUtils.IntensityMapGreen[level], ImageUtils.IntensityMapBlue[level]);
                    }
                }
            }
            // The window is mapped through the result's setup; it stays null when the result has
            // no window or the setup is missing.
            HxWindow window = null;
            if (result.Window != null)
            {
                Setup setup = this.GetSetup(result.ProjectId, result.SetupId);
                window = setup == null ? null : setup.Transform(result.Window);
            }
            return new Preview(bitmap.BitmapArray, width, height, window, request.Zoom > 0 ? request.Zoom : 1.0);
        }

        public DiskInfo GetDiskInfo(StorageLocation location)
        {
            return _impl.GetDiskInfo(location);
        }

        public void Format(StorageLocation location)
        {
            _impl.Format(location);
        }

        public Guid FullFormat(StorageLocation location)
        {
            // An unavailable location gives Guid.Empty and starts no task.
            if (!_impl.IsLocationAvailable(location))
            {
                return Guid.Empty;
            }
            return this.StartTask((progress, token) =>
            {
                // Progress has one step, which is set once Format returns.
                progress.ResetProgress(1);
                _impl.Format(location);
                progress.SetTaskProgress(1);
            });
        }

        #endregion

        /// <summary>
        /// Fixed at open time: the project, the blob to read from and its line index as loaded by
        /// OpenScanBlob.
        /// </summary>
        private class OpenBlob
        {
            public OpenBlob(Guid projectId, BlobSliceData blob, LineIndexEntry[] lines)
            {
                this.ProjectId = projectId;
                this.Blob = blob;
                this.Lines = lines;
            }

            public Guid ProjectId { get; private set; }
            public BlobSliceData Blob { get; private set; }
            public LineIndexEntry[] Lines { get; private set; }
        }
    }
}
