namespace Alrinor.Scanning.P20
{
    using Alrinor.Scanning.Data;

    /// <summary>
    /// Describes and starts/stops a single storage service
    /// </summary>
    public class SingleStorageServiceHost
    {
        /// <summary>
        /// The _service host.
        /// </summary>
        private BinaryRpcServiceHost _serviceHost;

        /// <summary>
        /// The storage service host
        /// </summary>
        private ScanStoreServiceHost _storageServiceHost;

        /// <summary>
        /// The _net tcp port.
        /// </summary>
        private int _netTcpPort;

        /// <summary>
        /// The _Binary RPC port.
        /// </summary>
        private int _binaryRpcPort;

        /// <summary>
        /// The _ path.
        /// </summary>
        private string _path;

        /// <summary>
        /// Initializes a new instance of the <see cref="SingleStorageServiceHost"/> class.
        /// </summary>
        /// <param name="netTcpPort">
        /// The net tcp port.
        /// </param>
        /// <param name="binaryRpcPort">
        /// The Binary RPC port
        /// </param>
        /// <param name="path">
        /// The path.
        /// </param>
        public SingleStorageServiceHost(
                int netTcpPort,
                int binaryRpcPort,
                string path)
        {
            this.Path = path;

            // set port which is used for the net tcp connection
            this.NetTcpPort = netTcpPort;

            // set port which is used for the Binary RPC connection
            this.BinaryRpcPort = binaryRpcPort;
        }

        /// <summary>
        /// Gets or sets the net tcp port the ScanStoreService is listening on
        /// </summary>
        public int NetTcpPort
        {
            get
            {
                return this._netTcpPort;
            }

            private set
            {
                this._netTcpPort = value;
            }
        }

        /// <summary>
        /// Gets or sets the port the BinaryRPC Service is listening on
        /// </summary>
        public int BinaryRpcPort
        {
            get
            {
                return this._binaryRpcPort;
            }

            private set
            {
                this._binaryRpcPort = value;
            }
        }

        /// <summary>
        /// Gets or sets the path to the measuerement database
        /// </summary>
        public string Path
        {
            get
            {
                return this._path;
            }

            private set
            {
                this._path = value;
            }
        }

        /// <summary>
        /// Starts the instance of the StorageService on the specified port.
        /// </summary>
        public void Start()
        {
            // Implementaiton
            var fileManager = new FileSystemManager();
            var storeImpl = new ScanStoreImpl(fileManager);

            // Thread safe wrapper
            var storeImplThreadSafe = new ScanStoreImplThreadSafe(storeImpl);

            // Initialize Data Path 
            storeImplThreadSafe.InitDataPath(StorageLocation.InternalMemory, this.Path, true);

            // Service
            var storeService = new ScanStoreService(storeImplThreadSafe);

            // Binary Rpc Service with debug services
            var controlStoreService = new ControlScanStoreService(storeImplThreadSafe, null);

            this._storageServiceHost = new ScanStoreServiceHost(storeService, this.NetTcpPort, controlStoreService);

            this._serviceHost = new BinaryRpcServiceHost();
            this._serviceHost.Start(this.BinaryRpcPort);

            // Add a ControlScanStoreService
            this._serviceHost.AddService(controlStoreService);
        }

        /// <summary>
        /// Stops the service hosts
        /// </summary>
        public void Stop()
        {
            this._storageServiceHost.Dispose();
            this._serviceHost.Dispose();
        }
    }
}
