using System;
using System.IO;
using System.ServiceModel;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Read and edit access to the projects, setups, results and blobs of a scan store,
    /// local (<see cref="ScanStoreService"/>) or remote (net.tcp, path "ScanStore").
    /// </summary>
    [ServiceContract]
    public interface IScanStore
    {
        /// <summary>Raised by a local store when the free space of a location changes.</summary>
        event EventHandler<DiskInfoChangedEventArgs> DiskInfoChanged;

        [OperationContract]
        string[] GetUri();

        [OperationContract]
        string GetChallengeForAuthentication();

        [OperationContract]
        ProjectInfo[] GetProjects();

        [OperationContract]
        ProjectInfo GetProjectInfo(Guid projectId);

        [OperationContract]
        Project GetProject(Guid projectId);

        [OperationContract]
        Guid ImportProject(Guid projectId, IScanStore sourceScanStore);

        [OperationContract]
        void CloneProject(Guid projectId, StorageLocation destLocation, bool cleanDestination, out Guid progressToken, out Guid subProgressToken);

        [OperationContract]
        Progress GetProgress(Guid token);

        [OperationContract]
        void Cancel(Guid token);

        [OperationContract]
        Setup InitProject(string projectName, string description, string stationId, SystemInfo systemInfo, GpsPosition lastGpsPosition);

        [OperationContract(Name = "GetResultsOfSetupId")]
        Result[] GetResults(Guid projectId, Guid setupId);

        [OperationContract(Name = "GetResultsOfSetup")]
        Result[] GetResults(Setup setup);

        [OperationContract]
        Result[] GetListedResults(Guid projectId, Guid setupId, int[] resultIds);

        [OperationContract]
        int GetNoOfResults(Guid projectId, Guid setupId);

        [OperationContract]
        Setup GetSetup(Guid projectId, Guid setupId);

        [OperationContract]
        Matrix GetSetupPose(Guid projectId, Guid setupId);

        [OperationContract]
        Activity GetActivity(Guid projectId, Guid activityId);

        [OperationContract]
        Point[] GetPoints(Guid projectId);

        [OperationContract]
        Point GetPoint(Guid projectId, Guid pointId);

        [OperationContract]
        string CreateUniquePointName(Guid projectId, string prefix);

        [OperationContract]
        EnvironmentalCorrection GetCurrentEnvironmentalCorrection(Guid projectId);

        [OperationContract(Name = "UpdateProject")]
        void Update(Project project);

        [OperationContract(Name = "UpdatePoint")]
        void Update(Point point);

        [OperationContract(Name = "UpdatePoints")]
        void Update(Point[] points);

        [OperationContract(Name = "UpdateResult")]
        void Update(Result result);

        [OperationContract(Name = "UpdateResults")]
        void Update(Result[] results);

        [OperationContract(Name = "UpdateSetup")]
        void Update(Setup setup);

        [OperationContract(Name = "UpdateEnvironmentalCorrection")]
        void Update(Guid projectId, EnvironmentalCorrection environmentalCorrection);

        [OperationContract(Name = "UpdateUserIntensityMap")]
        void Update(Guid projectId, UserIntensityMap userIntensityMap);

        /// <summary>Stores the calculated setup with the backsight scans and the points they measured.</summary>
        [OperationContract]
        void SaveSetup(CalculateSetupResult setupResult, Tuple<TargetScanResult, Point>[] backsights);

        /// <summary>The backsights of the setup's last successful setup calculation; empty when it has none.</summary>
        [OperationContract]
        Backsight[] GetBacksights(Guid projectId, Guid setupId);

        [OperationContract]
        void ChangePointName(Guid projectId, Guid pointId, string name);

        /// <summary>Adds the traverse to its project or replaces the stored one of the same id.</summary>
        [OperationContract(Name = "UpdateTraverse")]
        void Update(Traverse traverse);

        [OperationContract]
        void DeleteTraverse(Guid projectId, Guid traverseId);

        /// <summary>The stations of the traverse in order, each with the last setup made on it.</summary>
        [OperationContract]
        TraverseStation[] GetTraverseStations(Traverse traverse);

        /// <summary>
        /// Changes the instrument height of a traverse setup and renews the target centers measured from it;
        /// false when the setup does not exist or already has that height.
        /// </summary>
        [OperationContract]
        bool ChangeTraverseInstrumentHeight(Guid projectId, Guid setupId, double instrumentHeight);

        /// <summary>
        /// Changes the target height of a target scan of a traverse and renews its center; false when the scan does
        /// not exist or already has that height.
        /// </summary>
        [OperationContract]
        bool ChangeTraverseTargetHeight(Guid projectId, Guid targetScanResultId, double targetHeight);

        [OperationContract]
        void DeleteProject(Guid projectId);

        [OperationContract(Name = "DeleteResultById")]
        void DeleteResult(Guid projectId, Guid resultId);

        [OperationContract(Name = "DeleteResultObject")]
        void DeleteResult(Result result);

        [OperationContract]
        void DeleteSetup(Setup setup);

        [OperationContract]
        void DeletePoint(Point point, bool deleteUnusedCoordinates);

        [OperationContract]
        Stream GetBlobSliceStream(Guid projectId, Guid blobSliceId);

        [OperationContract]
        Guid OpenScanBlob(Guid projectId, Guid resultId, int session = 0);

        [OperationContract]
        Stream GetLineStream(Guid blobHandle, int lineNumber);

        [OperationContract]
        void CloseScanBlob(Guid blobHandle);

        [OperationContract]
        Preview GetPreview(PreviewRequest request);

        [OperationContract]
        DiskInfo GetDiskInfo(StorageLocation location);

        [OperationContract]
        void Format(StorageLocation location);

        [OperationContract]
        Guid FullFormat(StorageLocation location);
    }
}
