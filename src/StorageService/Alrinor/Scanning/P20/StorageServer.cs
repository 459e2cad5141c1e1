namespace Alrinor.Scanning.P20
{
    using System.Threading;

    /// <summary>
    /// The storage server.
    /// </summary>
    public class StorageServer
    {
        /// <summary>
        /// The _storage service implementation.
        /// </summary>
        private StorageServiceImpl _storageServiceImpl;

        /// <summary>
        /// Gets the system module container.
        /// </summary>
        /// <value>
        /// The system module container.
        /// </value>
        public SystemModuleContainer SystemModuleContainer { get; private set; }

        /// <summary>
        /// The create.
        /// </summary>
        public void Create()
        {
            // Create System Module Container and load all system modules
            this.SystemModuleContainer = new SystemModuleContainer();
            this.SystemModuleContainer.Add(typeof(StorageServiceImpl));
            this.SystemModuleContainer.Add(typeof(StorageService));
            this.SystemModuleContainer.Add(typeof(StorageServiceHost));
        }

        /// <summary>
        /// The run.
        /// </summary>
        public void Run()
        {
            this._storageServiceImpl = this.SystemModuleContainer.Resolve<StorageServiceImpl>();            
            while (this._storageServiceImpl.GetAvailablePorts() == null)
            {
                // wait for all ports to be available
                Thread.Sleep(100);
            }

            while (this._storageServiceImpl.ShutdownRequested == false)
            {
                // wait for a shutdown
                Thread.Sleep(250);
            }

            // dispose..
            var host = this.SystemModuleContainer.Resolve<StorageServiceHost>();
            host.Dispose();
            this._storageServiceImpl.Dispose();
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
