/*
 * Adapts a scan store to the scanner API's public result types. Connect opens a directory-backed
 * store in one thread-safe wrapper that both ScanStore and ControlScanStore share. ConnectRemote
 * replaces only ScanStore with one from ScanStoreFactory. Every query method reads through
 * ScanStore, filters the raw results by type, and wraps each match in an Impl object. The preview
 * methods build a PreviewRequest and decode the returned bytes into a BitmapImage. Connect or
 * ConnectRemote must run before any query, and StartLocalDataServer must run after Connect.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Media.Imaging;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.ScannerAPI.Converters;
using ScannerAPI.Data;
using BitmapImage = System.Windows.Media.Imaging.BitmapImage;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    public class ScannerData : IScannerData
    {
        /// <summary>
        /// Created by StartLocalDataServer and disposed by StopLocalDataServer; stays null until
        /// the server is started.
        /// </summary>
        private BinaryRpcServiceHost handler;
        /// <summary>
        /// Built over both services in StartLocalDataServer; null until then.
        /// </summary>
        internal ScanStoreServiceHost ScanStoreServiceHost { get; private set; }

        /// <summary>
        /// Set by a successful Connect and cleared by ConnectRemote, so null means the store is
        /// remote or not yet connected.
        /// </summary>
        protected string BasePath;
        protected string Address;

        /// <summary>
        /// Static, so all instances share one trace source; most public methods log their own name
        /// before they do any work.
        /// </summary>
        private static readonly TraceSource trace = new TraceSource(@"ScannerAPI");

        /// <summary>
        /// Every query reads through this store; it is null until Connect or ConnectRemote
        /// succeeds.
        /// </summary>
        public IScanStore ScanStore;

        /// <summary>
        /// Assigned only by Connect; ConnectRemote leaves whatever value it already had.
        /// </summary>
        protected IControlScanStore ControlScanStore;

        /// <summary>
        /// Written while GetScanData is enumerated and read by GetProgress, as a whole-number
        /// percentage.
        /// </summary>
        protected int Progress;


        /// <summary>
        /// Returns false and changes no state when the directory does not exist.
        /// </summary>
        public virtual bool Connect(string basePath)
        {
            trace.TraceInformation(@"Connect");

            if (Directory.Exists(basePath))
            {
                // connect to data service
                Console.WriteLine(@"Start scan store service {0}...", basePath);
                // Both services below wrap this same thread-safe instance, so data and control
                // calls see one store.
                var scanStoreImpl = new ScanStoreImplThreadSafe(new ScanStoreImpl(new FileSystemManager()));
                // The data path is initialised before the location is attached; the import in
                // CopyProject uses the same order.
                scanStoreImpl.InitDataPath(StorageLocation.InternalMemory, basePath, true);
                scanStoreImpl.AttachLocation(StorageLocation.InternalMemory);
                ScanStore = new ScanStoreService(scanStoreImpl);

                // connect to control data service
                ControlScanStore = new ControlScanStoreService(scanStoreImpl);

                BasePath = basePath;
                return true;
            }

            return false;
        }

        public virtual void ConnectRemote(string address)
        {
            // ControlScanStore is not replaced here, so a later StartLocalDataServer still sees
            // the services from any earlier Connect.
            BasePath = null;
            ScanStore = ScanStoreFactory.Create(address);
        }

        public virtual bool StartLocalDataServer()
        {
            trace.TraceInformation(@"StartLocalDataServer");

            // Relies on Connect having set both stores to the concrete service types; after
            // ConnectRemote alone, the as-casts on the next lines yield null.
            handler = new BinaryRpcServiceHost();
            handler.Start(10001);
            handler.AddService((ControlScanStore as ControlScanStoreService));
            handler.AddService((ScanStore as ScanStoreService));

            ScanStoreServiceHost = new ScanStoreServiceHost(ScanStore, ControlScanStore);

            return true;
        }

        public virtual void StopLocalDataServer()
        {
            trace.TraceInformation(@"StopLocalDataServer");

            // The null checks let this run before StartLocalDataServer. The fields are not
            // cleared, so a second call disposes the same objects again.
            if (handler != null) handler.Dispose();
            if (ScanStoreServiceHost != null) ScanStoreServiceHost.Dispose();
        }


        public string GetChallengeForAuthentication()
        {
            trace.TraceInformation(@"GetChallengeForAuthentication");
            return IScanStoreExtensions.GetChallengeForAuthentication(ScanStore);
        }

        public virtual List<IProject> GetProjects()
        {
            trace.TraceInformation("GetProjects");

            // Takes the project summaries first and then loads each full project by Id, so there
            // is one extra store call per project. ProjectImpl combines both objects.
            var projects = ScanStore.GetProjects();

            List<IProject> retVal = new List<IProject>();

            foreach (var project in projects)
            {
                var project_ = ScanStore.GetProject(project.Id);
                retVal.Add(new ProjectImpl(project, project_));
            }

            return retVal;            
        }

        public bool CopyProject(Guid projectId, string exportPath, bool overwrite)
        {
            trace.TraceInformation("CopyProject");

            // Builds a separate, non-thread-safe store rooted at exportPath and imports the
            // project from the current ScanStore into it.
            var scanStore = new ScanStoreImpl(new FileSystemManager());
            scanStore.InitDataPath(StorageLocation.InternalMemory, exportPath, true);
            scanStore.AttachLocation(StorageLocation.InternalMemory);
            // The progress object and the token source are local, so this import does not update
            // the Progress field and cannot be cancelled from outside.
            var progress = new Progress();
            var tokenSource = new CancellationTokenSource();
            return scanStore.ImportProject(projectId, ScanStore, StorageLocation.InternalMemory, overwrite, progress, tokenSource.Token);
        }
        
        public void DeleteProject(Guid projectId)
        {
            trace.TraceInformation("DeleteProject");
            ScanStore.DeleteProject(projectId);
            return;
        }

        public List<IStation> GetStations(Guid projectId)
        {
            trace.TraceInformation("GetStations");

            var cProject = ScanStore.GetProject(projectId);
            // Every station of the project is wrapped, in store order; there is no filtering.
            var stations = cProject.Stations;

            List<IStation> retVal = new List<IStation>();

            foreach (var station in stations)
            {
                retVal.Add(new StationImpl(station));
            }
            return retVal;
        }

        public virtual List<IScanWorld> GetScanWorlds(Guid projectId, Guid stationId)
        {
            trace.TraceInformation("GetScanWorlds");

            var cProject = ScanStore.GetProject(projectId);
            var cStations = cProject.Stations;

            // Matches on the station point's Id, not on the station's own object. If no station
            // matches, the method returns null rather than an empty list.
            var cStation = cStations.FirstOrDefault(station => station.StationPoint.Id == stationId);
            if (cStation == null) return null;

            var setups = cStation.ScanWorlds;

            List<IScanWorld> retVal = new List<IScanWorld>();

            foreach (var setup in setups)
            {
                // Each setup costs two store calls: one for its results and one for its setup
                // report.
                var results = ScanStore.GetResults(setup);
                var report = ScanStore.GetSetupReport(setup.ProjectId, setup.Id);
                retVal.Add(new ScanWorldImpl(setup, results, report));
            }

            return retVal;
        }

        public int GetProgress()
        {
            // Reflects the last GetScanData enumeration; the value stays where it was if that
            // enumeration was abandoned.
            return Progress;
        }

        public List<ITargetType> GetPredefinedTargetTypes(IScannerInfo scannerInfo)
        {
            trace.TraceInformation("GetPredefinedTargetTypes");

            var scannerType = FeatureTableHelper.GetScannerType(scannerInfo.InstrumentType);

            List<ITargetType> retVal = new List<ITargetType>();

            // Keeps only factory target types whose DefaultHeight plus TargetOffset is zero within
            // 0.0001. For example, height 0.1 with offset -0.1 is kept, while height 0.1 with
            // offset 0 is dropped.
            foreach (var targetType in TargetType.FactoryDefaults[scannerType].Where(tt => Math.Abs(tt.DefaultHeight + tt.TargetOffset) < 0.0001))
            {
                var newType = new TargetTypeImpl(targetType.Name, EnumConverter.ConvertToFitType(targetType.FitType), targetType.Diameter);
                retVal.Add(newType);
            }

            return retVal;
        }

        public List<IScanResult> GetScanResults(Guid projectId, Guid scanWorldId)
        {
            trace.TraceInformation("GetScanResults");

            // Project info is read once, and its ScannerType is passed to every result wrapper.
            var projectInfo = ScanStore.GetProjectInfo(projectId);
            var results = LoadScanResults(projectId, scanWorldId);

            var retVal = new List<IScanResult>();

            foreach (var result in results)
            {
                var activity = ScanStore.GetActivity(result.ProjectId, result.ActivityId);

                // LoadScanResults admits only RangeScanResult instances, so this cast does not
                // produce null here.
                retVal.Add(new ScanResultImpl(result as RangeScanResult, activity, projectInfo.ScannerType));
            }

            return retVal;
        }

        protected IEnumerable<Result> LoadScanResults(Guid projectId, Guid scanWorldId)
        {
            // Keeps range results with at least one scanned line that are not image-mode scans,
            // latest End first. The query is deferred and runs when the caller enumerates it.
            var results = ScanStore.GetResults(projectId, scanWorldId);
            var scanResults = results
                .Where(r => r is RangeScanResult && ((RangeScanResult) r).NumScannedLines > 0 && ((RangeScanResult) r).ScanMode != Alrinor.Scanning.Data.ScanMode.Image)
                .OrderByDescending(r => r.End);

            return scanResults;
        }

        public double GetDistanceFromScan(Guid projectId, Guid scanWorldId, Guid resultId, double az, double el)
        {
            trace.TraceInformation("GetDistanceFromScan");

            Direction dir = new Direction(az, el);
            Coordinate pt = ScanStore.GetScanPoint(projectId, resultId, dir);
            // A direction with no scan point is reported as distance 0.
            if (pt == null)
                return 0;

            Setup setup = ScanStore.GetSetup(projectId, scanWorldId);
            // Measures from the setup's station point at its current coordinate, so the result
            // depends on the station's present position.
            Vector distVector = pt - setup.StationPoint.CurrentCoordinate;

            return distVector.Distance;
        }

        /// <summary>
        /// This is an iterator, so nothing runs, not even the trace call, until the caller starts
        /// enumerating. An unknown Id or a non-range result yields an empty sequence.
        /// </summary>
        public virtual IEnumerable<IScanLine> GetScanData(Guid projectId, Guid scanWorldId, Guid resultId, IAdvancedConfiguration advancedConfiguration, string responseKey)
        {
            trace.TraceInformation("GetScanData");

            var results = ScanStore.GetResults(projectId, scanWorldId);
            var result = results.FirstOrDefault(r => r.Id == resultId);
            var rangeScanResult = result as RangeScanResult;

            if (rangeScanResult != null)
            {
                // Progress is reset only when enumeration reaches a range result, not when the
                // method is called.
                Progress = 0;

                var filterConfiguration = advancedConfiguration.GetFilterConfiguration(true);
                var lines = ScanStore.GetLines(rangeScanResult, filterConfiguration.GetTuple(), responseKey, advancedConfiguration.ApplyEnvironmentalCorrection, advancedConfiguration.AllowHardwareAcceleration);
                var i = 0;

                foreach (var scanLine in lines)
                {
                    i++;
                    // Multiplication comes before the integer division. With 200 scanned lines,
                    // the 50th line gives 100*50/200 = 25, and the 1st line gives 100/200 = 0.
                    Progress = 100 * i / rangeScanResult.NumScannedLines;
                    yield return new ScanLineImpl(scanLine);
                }
            }
        }

        protected IScannerInfo GetScannerInfo(Setup setup)
        {            
            return new ScannerInfoImpl(setup);
        }

        /// <summary>
        /// Defaults applyScaleFactor to true.
        /// </summary>
        public List<ITargetResult> GetTargetResults(Guid projectId, Guid scanWorldId)
        {
            return GetTargetResults(projectId, scanWorldId, true);
        }

        public List<ITargetResult> GetTargetResults(Guid projectId, Guid scanWorldId, bool applyScaleFactor)
        {
            trace.TraceInformation("GetTargetResults");

            var results = LoadTargetResults(projectId, scanWorldId);

            var retVal = new List<ITargetResult>();

            foreach (var result in results)
            {
                // LoadTargetResults admits only TargetScanResult instances; UpdateTargetResult
                // checks for null anyway.
                var targetResult = result as TargetScanResult;
                var rTR = new TargetResultImpl(targetResult);

                UpdateTargetResult(targetResult, rTR, applyScaleFactor);
                retVal.Add(rTR);
            }

            return retVal;            
        }

        protected IEnumerable<Result> LoadTargetResults(Guid projectId, Guid scanWorldId)
        {
            var results = ScanStore.GetResults(projectId, scanWorldId);
            // Keeps target results with at least one scanned line and no camera-orientation name
            // prefix, latest End first.
            var scanResults = results
                .Where(r => r is TargetScanResult && ((TargetScanResult) r).NumScannedLines > 0 && ((TargetScanResult) r).HasCamOriNamePrefix == false)
                .OrderByDescending(r => r.End);

            return scanResults;
        }

        /// <summary>
        /// Copies the computed centre into retVal, and the per-face centres only when the result
        /// has two faces. A null centre leaves the matching fields at whatever TargetResultImpl
        /// set.
        /// </summary>
        private void UpdateTargetResult(TargetScanResult targetResult, TargetResultImpl retVal, bool applyScaleFactor)
        {
            if (targetResult == null)
            {
                return;
            }

            var center = targetResult.GetCenter(ScanStore, applyScaleFactor);
            if (center != null)
            {
                retVal.Northing = center.Northing;
                retVal.Easting = center.Easting;
                retVal.Height = center.Height;
            }

            if (targetResult.HasTwoFaces == true)
            {
                center = targetResult.GetCenterFaceI(ScanStore, applyScaleFactor);
                if (center != null)
                {
                    retVal.NorthingFaceI = center.Northing;
                    retVal.EastingFaceI = center.Easting;
                    retVal.HeightFaceI = center.Height;
                }

                center = targetResult.GetCenterFaceII(ScanStore, applyScaleFactor);
                if (center != null)
                {
                    retVal.NorthingFaceII = center.Northing;
                    retVal.EastingFaceII = center.Easting;
                    retVal.HeightFaceII = center.Height;
                }
            }
        }

        public SortedList<int, ITargetData> GetTargetData(Guid projectId, Guid scanWorldId, Guid resultId, bool isFaceTwo, string responseKey)
        {
            // Chains to the overload below with applyScaleFactor true, which in turn passes
            // hardware acceleration as false.
            return GetTargetData(projectId, scanWorldId, resultId, isFaceTwo, responseKey, true);
        }

        public SortedList<int, ITargetData> GetTargetData(Guid projectId, Guid scanWorldId, Guid resultId, bool isFaceTwo, string responseKey, bool applyScaleFactor)
        {
            return GetTargetData(projectId, scanWorldId, resultId, isFaceTwo, responseKey, applyScaleFactor, false);
        }

        /// <summary>
        /// Returns null for an unknown Id or a non-target result, but throws when face II is asked
        /// for and missing.
        /// </summary>
        private SortedList<int, ITargetData> GetTargetData(Guid projectId, Guid scanWorldId, Guid resultId, bool isFaceTwo, string responseKey, bool applyScaleFactor, bool allowHwAcceleration)
        {
            trace.TraceInformation("GetTargetData");

            var results = ScanStore.GetResults(projectId, scanWorldId);
            var result = results.FirstOrDefault(r => r.Id == resultId);
            var targetScanResult = result as TargetScanResult;

            if (targetScanResult == null)
            {
                return null;
            }

            // The filter depends only on whether the target is flat.
            var filterConfig = new FilterConfiguration(targetScanResult.IsFlat);
            var lines = ScanStore.GetLines(targetScanResult, fixedLineIndexes: 0, filter: filterConfig.GetTuple(), responseKey: responseKey, applyScaleFactor: applyScaleFactor, allowHwAcceleration: allowHwAcceleration);
            var retVal = new SortedList<int, ITargetData>();

            if (isFaceTwo)
            {
                if (!targetScanResult.HasTwoFaces)
                {
                    throw new ArgumentException("Face II not found.");
                }

                // Face II lines use fixed line index 1.
                IEnumerable<Alrinor.Scanning.Measurement.IDecompressedLine> lines2 = ScanStore.GetLines(targetScanResult, fixedLineIndexes: 1, filter: filterConfig.GetTuple(), responseKey: responseKey, applyScaleFactor: applyScaleFactor, allowHwAcceleration: allowHwAcceleration);

                foreach (var line in lines2)
                {
                    // SortedList.Add throws on a duplicate key, so each LineIndex must be unique
                    // within a face. Entries come back in ascending line order.
                    retVal.Add(line.LineIndex, new TargetDataImpl(targetScanResult, line));
                }
            }
            else
            {
                foreach (var line in lines)
                {
                    retVal.Add(line.LineIndex, new TargetDataImpl(targetScanResult, line));
                }
            }
                
            return retVal;            
        }



        public List<IImageResult> GetImageResults(Guid projectId, Guid scanWorldId)
        {
            trace.TraceInformation("GetImageResults");

            var retVal = new List<IImageResult>();


            var results = ScanStore.GetResults(projectId, scanWorldId);

            // Built-in image results come first, then external-camera results. Each group is
            // ordered latest End first, but the groups are not interleaved by time.
            var scanResults = results
                .Where(r => r is ImageScanResult && ((ImageScanResult) r).NoOfFiles > 0)
                .OrderByDescending(r => r.End);

            foreach (var result in scanResults)
            {
                var activity = ScanStore.GetActivity(result.ProjectId, result.ActivityId);

                // The activity is cast to ImageScan; an activity of any other type reaches the
                // wrapper as null.
                retVal.Add(new ImageResultImpl(result as ImageScanResult, activity as ImageScan));
            }

            var camResults = results
                .Where(r => r is ImageScanExtCamResult && ((ImageScanExtCamResult)r).NoOfFiles > 0 && ((ImageScanExtCamResult)r).HasCamOriNamePrefix == false)
                .OrderByDescending(r => r.End);

            foreach (var result in camResults)
            {
                var activity = ScanStore.GetActivity(result.ProjectId, result.ActivityId);

                retVal.Add(new ImageResultImpl(result as ImageScanExtCamResult, activity as ImageScanExtCam));
            }


            return retVal;
        }

        /// <summary>
        /// An iterator that handles only ImageScanResult. External-camera results and unknown Ids
        /// yield nothing.
        /// </summary>
        public IEnumerable<IImageData> GetImageData(Guid projectId, Guid scanWorldId, Guid resultId)
        {
            trace.TraceInformation("GetImageData");

            var results = ScanStore.GetResults(projectId, scanWorldId);
            var result = results.FirstOrDefault(r => r.Id == resultId);
            var imageScanResult = result as ImageScanResult;

            if (imageScanResult != null)
            {
                var pics = imageScanResult.Pictures;
                foreach (var pic in pics)
                {
                    // Each picture's blob stream is opened lazily, one per yielded item, and
                    // handed to ImageDataImpl without being disposed here.
                    var imageStream = ScanStore.GetBlobSliceStream(result.ProjectId, pic.Blob.BlobSliceId);
                    
                    yield return new ImageDataImpl(imageScanResult, pic, imageStream);
                }
            }
        }

        public bool CanColorizePoints(Guid projectId, Guid scanWorldId)
        {
            trace.TraceInformation("CanColorizePoints");
            
            // Returns false for every input.
            return false;
        }

        public BitmapImage GetPreview(IScanResult scanResult, int width, int height)
        {
            trace.TraceInformation("GetPreview");

            var results = ScanStore.GetResults(scanResult.ProjectId, scanResult.ScanWorldId);
            var result = results.FirstOrDefault(r => r.Id == scanResult.Id);
            var rangeScanResult = result as RangeScanResult;
            if (rangeScanResult == null)
            {
                return null;
            }

            var activity = ScanStore.GetActivity(rangeScanResult.ProjectId, rangeScanResult.ActivityId);
            var scan = activity as RangeScan;

            if (scan == null)
            {
                return null;
            }

            // The preview is centred on the scan window's centre.
            var center = scan.Window.Center;

            // Clamps width to 360 to 1080 and height to 180 to 540. For example, a 2000 by 100
            // request becomes 1080 by 180.
            if (width < 360) width = 360;
            if (height < 180) height = 180;
            if (width > 1080) width = 1080;
            if (height > 540) height = 540;

            var previewRequest = new PreviewRequest(rangeScanResult, center, width, height);

            return GetPreviewImage(previewRequest);
        }

        public BitmapImage GetPreview(ITargetResult targetResult, Face face)
        {
            trace.TraceInformation("GetPreview");

            var results = ScanStore.GetResults(targetResult.ProjectId, targetResult.ScanWorldId);
            var result = results.FirstOrDefault(r => r.Id == targetResult.Id);
            var tsr = result as TargetScanResult;

            // Face previews use fixed 640 by 480 limits at zoom 1.0. The cast result is passed on
            // as it is, even when it is null.
            var previewRequest = new PreviewRequest(tsr, EnumConverter.ConvertFromApiFace(face), 0.0)
            {
                MaxWidth = 640,
                MaxHeight = 480,
                Zoom = 1.0
            };

            return GetPreviewImage(previewRequest);
        }

        public BitmapImage GetPreview(IImageResult imgResult, int index, int imageWidth, int imageHeight)
        {

            trace.TraceInformation("GetPreview");

            var results = ScanStore.GetResults(imgResult.ProjectId, imgResult.ScanWorldId);
            var result = results.FirstOrDefault(r => r.Id == imgResult.Id);
            // The result is cast to the IImagingResult interface, so both image result kinds reach
            // this request.
            var iir = result as IImagingResult;

            var previewRequest = new PreviewRequest(iir, index, imageWidth, imageHeight);

            return GetPreviewImage(previewRequest);
        }

        private BitmapImage GetPreviewImage(PreviewRequest previewRequest)
        {
            var rangeScanPreview = ScanStore.GetPreview(previewRequest);

            // Copies the preview bytes into an array so the BitmapImage decodes from its own
            // MemoryStream. BeginInit and EndInit bracket the StreamSource assignment.
            var imageData = rangeScanPreview.Data.ToArray();

            var bi = new BitmapImage();
            bi.BeginInit();
            bi.StreamSource = new MemoryStream(imageData);
            bi.EndInit();

            return bi;
        }
      
    }
}
