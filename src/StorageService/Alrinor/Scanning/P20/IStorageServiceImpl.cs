namespace Alrinor.Scanning.P20
{
    using Alrinor.Scanning.Data;

    /// <summary>
    /// The StorageServiceImpl interface
    /// 
    /// The storage services are implemented according pattern where the channel opening (eg. NetTcpSocket) is separated from the 
    /// implementation. This allows testing the implementation without the need to fiddle with sockets.
    /// </summary>
    public interface IStorageServiceImpl
    {
        /// <summary>
        /// The get available ports.
        /// </summary>
        /// <returns>
        /// The list of free ports.
        /// </returns>
        int[] GetAvailablePorts();

        /// <summary>
        /// The start store service.
        /// </summary>
        /// <param name="port">
        /// The port.
        /// </param>
        /// <param name="storagePath">
        /// The storage Path.
        /// </param>
        /// <returns>
        /// The <see cref="StorageServiceError"/>.
        /// </returns>
        StorageServiceError StartStoreService(int port, string storagePath);

        /// <summary>
        /// The stop store service.
        /// </summary>
        /// <param name="port">
        /// The port.
        /// </param>
        /// <returns>
        /// The <see cref="StorageServiceError"/>.
        /// </returns>
        StorageServiceError StopStoreService(int port);

        /// <summary>
        /// Gets the port for the binary rpc interface
        /// </summary>
        int GetBinaryRpcPort(int port);

        /// <summary>
        /// The shut down.
        /// </summary>
        void ShutDown();
    }
}
