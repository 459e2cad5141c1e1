using System;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Bindings and addresses of the scan control service, and the client proxy to it.
    /// The service listens at <c>net.tcp://host:10002/ScanControl</c>, <c>net.pipe://host/ScanControl</c> and, on the
    /// scanner, <c>http://host:10004/ScanControl</c>. Its net.tcp port is its own: under Mono two service hosts cannot
    /// share a net.tcp port, and the scan store host has 10000.
    /// </summary>
    public static class ScanControlFactory
    {
        public const int NetTcpPort = 10002;
        public const int HttpPort = 10004;
        public const string ServicePath = "ScanControl";

        public static string GetServiceURL(string address, Binding binding)
        {
            if (address == null)
            {
                return null;
            }
            if (binding is NetTcpBinding)
            {
                return string.Format("net.tcp://{0}:{1}/{2}", address, NetTcpPort, ServicePath);
            }
            if (binding is NetNamedPipeBinding)
            {
                return string.Format("net.pipe://{0}/{1}", address, ServicePath);
            }
            if (binding is WebHttpBinding)
            {
                return string.Format("http://{0}:{1}/{2}", address, HttpPort, ServicePath);
            }
            throw new NotSupportedException();
        }

        /// <summary>The scan store's buffered net.tcp binding (under Mono a streamed channel serves one request a connection).</summary>
        public static Binding GetNetTcpBinding()
        {
            return Alrinor.Scanning.Data.ScanStoreServiceHost.CreateBinding();
        }

        public static Binding GetNamedPipeBinding()
        {
            var timeout = TimeSpan.FromHours(1);
            var binding = new NetNamedPipeBinding
            {
                MaxBufferSize = int.MaxValue,
                MaxReceivedMessageSize = int.MaxValue,
                OpenTimeout = timeout,
                ReceiveTimeout = timeout,
                SendTimeout = timeout,
                CloseTimeout = timeout
            };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.Security.Mode = NetNamedPipeSecurityMode.None;
            return binding;
        }

        /// <summary>The binding of <see cref="IScanControlHttp"/>.</summary>
        public static Binding GetRestBinding()
        {
            return new WebHttpBinding(WebHttpSecurityMode.None) { MaxReceivedMessageSize = int.MaxValue };
        }

        /// <summary>
        /// A proxy to the scan control at <paramref name="address"/> (host name or IP) over net.tcp; one of this
        /// computer's own addresses is reached as localhost.
        /// </summary>
        public static IScanControl Create(string address)
        {
            if (Dns.GetHostAddresses(Dns.GetHostName()).Any(a => a.ToString() == address))
            {
                address = "localhost";
            }
            Binding binding = GetNetTcpBinding();
            var factory = new ChannelFactory<IScanControl>(binding, new EndpointAddress(GetServiceURL(address, binding)));
            foreach (OperationDescription operation in factory.Endpoint.Contract.Operations)
            {
                foreach (var behavior in operation.Behaviors.OfType<DataContractSerializerOperationBehavior>())
                {
                    behavior.MaxItemsInObjectGraph = int.MaxValue;
                }
            }
            IScanControl scanControl = factory.CreateChannel();
            ((ICommunicationObject)scanControl).Open();
            return Alrinor.Scanning.Data.NetTcpChannels.Serialized(scanControl);
        }
    }
}
