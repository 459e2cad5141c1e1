using System;
using System.IO;
using System.ServiceModel;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Opens a scan store: a local one when the location is an existing data folder, else a net.tcp proxy
    /// to the store served at that address.
    /// </summary>
    public static class ScanStoreFactory
    {
        public static IScanStore Create(string location)
        {
            return Create(location, ScanStoreServiceHost.DefaultPort);
        }

        public static IScanStore Create(string location, int port)
        {
            if (!string.IsNullOrEmpty(location) && Directory.Exists(location))
            {
                var impl = new ScanStoreImplThreadSafe(new ScanStoreImpl(new FileSystemManager()));
                impl.InitDataPath(StorageLocation.InternalMemory, location, true);
                return new ScanStoreService(impl);
            }
            var address = new EndpointAddress(string.Format("net.tcp://{0}:{1}/{2}", location, port, ScanStoreServiceHost.ScanStorePath));
            IScanStore proxy = ChannelFactory<IScanStore>.CreateChannel(ScanStoreServiceHost.CreateBinding(), address);
            ((IClientChannel)proxy).OperationTimeout = TimeSpan.FromHours(1);
            return NetTcpChannels.Serialized(proxy);
        }
    }
}
