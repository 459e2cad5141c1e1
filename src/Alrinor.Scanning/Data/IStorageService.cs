namespace Alrinor.Scanning.Data
{
    using System.ServiceModel;

    /// <summary>
    /// The PC-side storage service: starts and stops one scan store per port for the connected scanners.
    /// </summary>
    [ServiceContract]
    public interface IStorageService
    {
        [OperationContract]
        int[] GetAvailablePorts();

        [OperationContract]
        StorageServiceError StartStoreService(int port, string storagePath);

        [OperationContract]
        StorageServiceError StopStoreService(int port);

        [OperationContract]
        int GetBinaryRpcPort(int port);

        [OperationContract]
        void ShutDown();
    }
}
