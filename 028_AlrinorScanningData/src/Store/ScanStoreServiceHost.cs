using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Hosts the scan store services over net.tcp: <c>net.tcp://host:{port}/ScanStore</c> and
    /// <c>net.tcp://host:{port}/ControlScanStore</c> (port 10000 unless given).
    /// </summary>
    public class ScanStoreServiceHost : IDisposable
    {
        public const int DefaultPort = 10000;
        public const string ScanStorePath = "ScanStore";
        public const string ControlScanStorePath = "ControlScanStore";

        private readonly ServiceHost _scanStoreHost;
        private bool _disposed;

        public ScanStoreServiceHost(IScanStore scanStore, IControlScanStore controlScanStore)
            : this(scanStore, DefaultPort, controlScanStore)
        {
        }

        public ScanStoreServiceHost(IScanStore scanStore, int port, IControlScanStore controlScanStore)
        {
            // one host and one binding for both paths: Mono shares a net.tcp port only among the endpoints of one host
            _scanStoreHost = new ServiceHost(scanStore, new Uri(string.Format("net.tcp://localhost:{0}/", port)));
            NetTcpBinding binding = CreateBinding();
            _scanStoreHost.AddServiceEndpoint(typeof(IScanStore), binding, ScanStorePath);
            if (controlScanStore != null)
            {
                var endpoint = new ServiceEndpoint(ContractDescription.GetContract(typeof(IControlScanStore)), binding,
                    new EndpointAddress(new Uri(_scanStoreHost.BaseAddresses[0], ControlScanStorePath)));
                endpoint.Behaviors.Add(new SingletonBehavior(_scanStoreHost, controlScanStore));
                _scanStoreHost.Description.Endpoints.Add(endpoint);
            }
            _scanStoreHost.Open();
        }

        /// <summary>
        /// The binding of both sides. Buffered: Mono's streamed net.tcp channel connects once and serves one
        /// request a connection, so a proxy's second call failed; a buffered channel keeps a session for all calls.
        /// </summary>
        internal static NetTcpBinding CreateBinding()
        {
            var binding = new NetTcpBinding
            {
                TransferMode = TransferMode.Buffered,
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                SendTimeout = TimeSpan.FromHours(1),
                ReceiveTimeout = TimeSpan.FromHours(1)
            };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxDepth = 256;
            binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            binding.Security.Mode = SecurityMode.None;
            return binding;
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            Close(_scanStoreHost);
        }

        private static void Close(ServiceHost host)
        {
            try
            {
                host.Close();
            }
            catch (CommunicationException)
            {
                host.Abort();
            }
            catch (TimeoutException)
            {
                host.Abort();
            }
        }

        /// <summary>Serves an endpoint of the host from another service instance.</summary>
        private class SingletonBehavior : IEndpointBehavior, IInstanceContextProvider
        {
            private readonly InstanceContext _context;

            public SingletonBehavior(ServiceHostBase host, object service)
            {
                _context = new InstanceContext(host, service);
            }

            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
            {
                endpointDispatcher.DispatchRuntime.SingletonInstanceContext = _context;
                endpointDispatcher.DispatchRuntime.InstanceContextProvider = this;
            }

            public InstanceContext GetExistingInstanceContext(Message message, IContextChannel channel)
            {
                return _context;
            }

            public void InitializeInstanceContext(InstanceContext instanceContext, Message message, IContextChannel channel)
            {
            }

            public bool IsIdle(InstanceContext instanceContext)
            {
                return false;
            }

            public void NotifyIdle(InstanceContextIdleCallback callback, InstanceContext instanceContext)
            {
            }

            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
            {
            }

            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
            {
            }

            public void Validate(ServiceEndpoint endpoint)
            {
            }
        }
    }
}
