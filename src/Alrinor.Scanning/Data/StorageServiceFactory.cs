namespace Alrinor.Scanning.Data
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    /// <summary>
    /// Endpoints of the storage service and the client proxy to it.
    /// </summary>
    public class StorageServiceFactory
    {
        /// <summary>
        /// The net.tcp port of the storage service, below the ports of the stores it starts (10101-10110).
        /// </summary>
        public const int Port = 10100;

        public static string GetServiceUrl(string address, Binding binding)
        {
            if (binding is NetTcpBinding)
            {
                return string.Format(@"net.tcp://{0}:{1}/{2}", address, Port, "StorageService");
            }

            if (binding is NetNamedPipeBinding)
            {
                return string.Format(@"net.pipe://{0}/{1}", address, "StorageService");
            }

            throw new NotSupportedException();
        }

        public static Binding GetNetTcpBinding()
        {
            var binding = new NetTcpBinding();
            binding.Security.Mode = SecurityMode.None;
            return binding;
        }

        public static Binding GetNamedPipeBinding()
        {
            var binding = new NetNamedPipeBinding();
            binding.Security.Mode = NetNamedPipeSecurityMode.None;
            return binding;
        }

        public static IStorageService Create(string address)
        {
            var binding = GetNetTcpBinding();
            return NetTcpChannels.Serialized(ChannelFactory<IStorageService>.CreateChannel(binding, new EndpointAddress(GetServiceUrl(address, binding))));
        }
    }
}
