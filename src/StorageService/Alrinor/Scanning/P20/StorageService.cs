namespace Alrinor.Scanning.P20
{
    using System.ServiceModel;

    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.Measurement;

    /////<summary>
    /////The storage service impl.
    /////</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, MaxItemsInObjectGraph = int.MaxValue)]
    public class StorageService : IStorageService
    {
        /// <summary>
        /// The _storage service.
        /// </summary>
        private readonly IStorageServiceImpl _storageServiceImpl;

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageService"/> class.
        /// </summary>
        /// <param name="storageServiceImpl">
        /// The storage service impl.
        /// </param>
        public StorageService(IStorageServiceImpl storageServiceImpl)
        {
            this._storageServiceImpl = storageServiceImpl;
        }

        /// <summary>
        /// Returns a sorted list of free ports
        /// </summary>
        /// <returns>
        /// The list of free ports
        /// </returns>
        public int[] GetAvailablePorts()
        {
            return this._storageServiceImpl.GetAvailablePorts();
        }

        /// <summary>
        /// Will start a storage service on the specified port 
        /// but only if the port is free first
        /// </summary>
        /// <param name="port">
        /// The port
        /// </param>
        /// <param name="storagePath">
        /// The storage path.
        /// </param>
        /// <returns>
        /// The <see cref="StorageServiceError"/>.
        /// </returns>
        public StorageServiceError StartStoreService(int port, string storagePath)
        {
            return this._storageServiceImpl.StartStoreService(port, storagePath);
        }

        /// <summary>
        /// stops the Store Service if there is one running on the specified port
        /// </summary>
        /// <param name="port">
        /// The port.
        /// </param>
        /// <returns>
        /// The <see cref="StorageServiceError"/>.
        /// </returns>
        public StorageServiceError StopStoreService(int port)
        {
            return this._storageServiceImpl.StopStoreService(port);            
        }

        /// <summary>
        /// Returns the listening port of the binary rpc interface
        /// </summary>
        public int GetBinaryRpcPort(int port)
        {
            return this._storageServiceImpl.GetBinaryRpcPort(port);
        }

        /// <summary>
        /// Invokes the shutdown of the service.
        /// </summary>
        public void ShutDown()
        {
            this._storageServiceImpl.ShutDown();
        }
    }
}
