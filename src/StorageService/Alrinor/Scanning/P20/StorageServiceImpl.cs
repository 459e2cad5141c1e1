namespace Alrinor.Scanning.P20
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using Alrinor.Scanning.Data;

    /// <summary>
    /// Base implementation for service calls
    /// 
    /// The storage services are implemented according pattern where the channel opening (eg. NetTcpSocket) is separated from the 
    /// implementation. This allows testing the implementation without the need to fiddle with sockets.
    /// </summary>
    public class StorageServiceImpl : IStorageServiceImpl, IDisposable
    {
        /// <summary>
        /// The _line ports
        /// </summary>
        private readonly IDictionary<int, SingleStorageServiceHost> _linePorts;

        /// <summary>
        /// The _available ports
        /// </summary>
        private readonly List<int> _availablePorts;

        /// <summary>
        /// The _shutdown requested
        /// </summary>
        private bool _shutdownRequested;

        /// <summary>
        /// The lock guarding the port collections
        /// </summary>
        private readonly object _syncRoot = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageServiceImpl"/> class.
        /// </summary>
        public StorageServiceImpl()
        {
            this._linePorts = new Dictionary<int, SingleStorageServiceHost>(5);

            // add possible ports to the available ports
            this._availablePorts = new List<int>(5);
            for (var i = 0; i < 5; i++)
            {
                var port = i + 10101;
                this._availablePorts.Add(port);
            }            
        }

        /// <summary>
        /// Returns a sorted list of free ports
        /// </summary>
        /// <returns>
        /// The list of free ports
        /// </returns> 
        public int[] GetAvailablePorts()
        {
            lock (this._syncRoot)
            {
                this._availablePorts.Sort();

                return this._availablePorts.ToArray();
            }
        }

        /// <summary>
        /// Will start a storage service on the specified port 
        /// but only if the port is free first
        /// </summary>
        /// <param name="port">
        /// The port
        /// </param>
        /// <param name="storagePath">
        /// The storage Path.
        /// </param>
        /// <returns>
        /// The <see cref="StorageServiceError"/>.
        /// </returns>
        public StorageServiceError StartStoreService(int port, string storagePath)
        {
            // check if it's within the range of available ports
            if (port < 10101 || port > 10105)
            {
                return StorageServiceError.InvalidPort;
            }

            lock (this._syncRoot)
            {
                // check if the port is still free
                if (!this._availablePorts.Contains(port))
                {
                    // check it the same Storage service is to be started again, then just return success
                    if (this._linePorts[port].Path.Equals(storagePath, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return StorageServiceError.Success;
                    }

                    return StorageServiceError.PortAlreadyInUse;
                }

                // check if the store is already started for this path
                if (this._linePorts.Any(c => c.Value.Path.Equals(storagePath, StringComparison.InvariantCultureIgnoreCase)))
                {
                    return StorageServiceError.StoragePathAlreadyInUse;
                }

                // check if the file path is valid and create the directory
                try
                {
                    Directory.CreateDirectory(storagePath);
                }
                catch (Exception)
                {
                    return StorageServiceError.InvalidDataFolder;
                }

                // everything fine, store service instance
                var storageService = new SingleStorageServiceHost(port, port + 5, storagePath);
                storageService.Start();

                // store port information
                this._linePorts.Add(port, storageService);

                // Remove the port from the available ones
                this._availablePorts.Remove(port);

                return StorageServiceError.Success;
            }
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
            // check port validity
            if (port < 10101 || port > 10105)
            {
                return StorageServiceError.InvalidPort;
            }

            lock (this._syncRoot)
            {
                // check if it's active. if it is not accessible, return an error
                if (this._availablePorts.Contains(port))
                {
                    return StorageServiceError.SocketNotListening;
                }

                // try to get the listener for this port and stop it
                SingleStorageServiceHost listener;
                var serviceHostExisted = this._linePorts.TryGetValue(port, out listener);

                if (serviceHostExisted)
                {
                    listener.Stop();
                    this._linePorts.Remove(port);
                }

                // in any case, remove it from the list of started listners and add it back into the overview
                this._availablePorts.Add(port);

                return StorageServiceError.Success;
            }
        }

        /// <summary>
        /// Returns the listening port of the binary rpc interface
        /// </summary>
        public int GetBinaryRpcPort(int port)
        {
            lock (this._syncRoot)
            {
                var port1 = this._linePorts.ContainsKey(port) ? this._linePorts[port].BinaryRpcPort : 0;
                return port1;
            }
        }

        /// <summary>
        /// Invokes the shutdown of the service.
        /// </summary>
        public void ShutDown()
        {
            this.ShutdownRequested = true;
        }

        /// <summary>
        /// Gets or sets a value that determines whether a shutdown was requested via ShutDown().
        /// </summary>
        public bool ShutdownRequested
        {
            get
            {
                return this._shutdownRequested;
            }

            private set
            {
                this._shutdownRequested = value;
            }
        }

        /// <summary>The dispose.</summary>
        public void Dispose()
        {
            // Dispose the storage services for persistency reasons
            lock (this._syncRoot)
            {
                foreach (var service in this._linePorts.Values)
                {
                    service.Stop();
                }

                // in order to clean up, release all services
                this._linePorts.Clear();
            }
        }
    }
}
