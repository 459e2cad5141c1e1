using System;
using System.ServiceModel;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The store as scan control writes into it: setups and activities, results and their binary data
    /// (net.tcp path "ControlScanStore"; the binary data also over the binary RPC port).
    /// </summary>
    [ServiceContract]
    public interface IControlScanStore
    {
        [OperationContract]
        bool InsertOrUpdate(Setup setup, ActivityGroup activityGroup, bool createSetupThumbnail);

        [OperationContract]
        bool HasSufficientDiskSpace(Guid projectId, params Activity[] activities);

        [OperationContract]
        ProjectInfo GetProjectInfo(Guid projectId);

        [OperationContract]
        string PrepareTaskResult(Result result, params BinaryType[] binaryType);

        [OperationContract]
        void WriteBinaryData(BinaryData blob);

        [OperationContract]
        void FinalizeResult(Result result);

        [OperationContract]
        string[] GetUri();
    }
}
