namespace Alrinor.Scanning.P20
{
    using System;
    using System.ServiceModel;

    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.Measurement;

    /// <summary>
    /// The storage service host.
    /// </summary>
    public class StorageServiceHost : IDisposable
    {
        /// <summary>
        /// The _service host.
        /// </summary>
        private ServiceHost _serviceHost;

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageServiceHost"/> class.
        /// </summary>
        /// <param name="strorageService">
        /// The strorage service.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Strorage Service is null
        /// </exception>
        public StorageServiceHost(IStorageService strorageService)
        {
            // check if Storage service is valid
            if (strorageService == null)
            {
                throw new ArgumentNullException("strorageService");
            }

            // create service host
            this._serviceHost = new ServiceHost(strorageService);

            // add net tcp service
            var netTcpBinding = StorageServiceFactory.GetNetTcpBinding();
            var netTcpUri = StorageServiceFactory.GetServiceUrl("localhost", netTcpBinding);
            this._serviceHost.AddServiceEndpoint(typeof(IStorageService), netTcpBinding, netTcpUri);

            // add named pipe service
            var namedPipeBinding = StorageServiceFactory.GetNamedPipeBinding();
            var namedPipeUri = StorageServiceFactory.GetServiceUrl("localhost", namedPipeBinding);
            this._serviceHost.AddServiceEndpoint(typeof(IStorageService), namedPipeBinding, namedPipeUri);

            // run it
            NetTcpChannels.Unthrottle(this._serviceHost);
            this._serviceHost.Open();
        }

        /// <summary>
        /// The dispose.
        /// </summary>
        public void Dispose()
        {
            // clean up service host
            if (this._serviceHost != null)
            {
                this._serviceHost.Close();
                this._serviceHost = null;
            }
        }
    }
}
