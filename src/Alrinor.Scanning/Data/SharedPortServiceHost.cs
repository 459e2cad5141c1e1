using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Serves one service object at <c>net.tcp://localhost:{port}/{path}</c> on a port that other services
    /// share (the scanner puts ScanStore, ControlScanStore, SimulatorControl and AssemblyControl on 10000).
    /// Mono listens on a net.tcp port only once, for one ServiceHost and one binding instance, so all
    /// services of a port are endpoints of one host with one binding (<see cref="ScanStoreServiceHost.CreateBinding"/>);
    /// adding or removing a service reopens the port's host with the services it then has.
    /// </summary>
    public sealed class SharedPortServiceHost : IDisposable
    {
        private static readonly object Sync = new object();
        private static readonly Dictionary<int, List<SharedPortServiceHost>> Services = new Dictionary<int, List<SharedPortServiceHost>>();
        private static readonly Dictionary<int, ServiceHost> Hosts = new Dictionary<int, ServiceHost>();

        private readonly int _port;
        private readonly Type _contract;
        private readonly string _path;
        private readonly object _service;

        public SharedPortServiceHost(int port, Type contract, string path, object service)
        {
            _port = port;
            _contract = contract;
            _path = path;
            _service = service;
            lock (Sync)
            {
                List<SharedPortServiceHost> services;
                if (!Services.TryGetValue(port, out services))
                {
                    services = new List<SharedPortServiceHost>();
                    Services.Add(port, services);
                }
                services.Add(this);
                try
                {
                    Reopen(port);
                }
                catch
                {
                    services.Remove(this);
                    Reopen(port);
                    throw;
                }
            }
        }

        public void Dispose()
        {
            lock (Sync)
            {
                List<SharedPortServiceHost> services;
                if (Services.TryGetValue(_port, out services) && services.Remove(this))
                {
                    Reopen(_port);
                }
            }
        }

        private static void Reopen(int port)
        {
            ServiceHost host;
            if (Hosts.TryGetValue(port, out host))
            {
                Hosts.Remove(port);
                Close(host);
            }
            List<SharedPortServiceHost> services = Services[port];
            if (services.Count == 0)
            {
                Services.Remove(port);
                return;
            }
            // the first service is the host's own instance; its [ServiceBehavior] applies to the host
            host = new ServiceHost(services[0]._service, new Uri(string.Format("net.tcp://localhost:{0}/", port)));
            Binding binding = ScanStoreServiceHost.CreateBinding();
            foreach (SharedPortServiceHost service in services)
            {
                var endpoint = new ServiceEndpoint(ContractDescription.GetContract(service._contract), binding,
                    new EndpointAddress(new Uri(host.BaseAddresses[0], service._path)));
                endpoint.Behaviors.Add(new SingletonBehavior(host, service._service));
                foreach (var behavior in endpoint.Contract.Operations.SelectMany(o => o.Behaviors.OfType<DataContractSerializerOperationBehavior>()))
                {
                    behavior.MaxItemsInObjectGraph = int.MaxValue;
                }
                host.Description.Endpoints.Add(endpoint);
            }
            NetTcpChannels.Unthrottle(host);
            host.Open();
            Hosts.Add(port, host);
        }

        private static void Close(ServiceHost host)
        {
            // Abort: Mono's Close of a host with several endpoints waits out the close timeout for
            // each idle listener loop
            host.Abort();
        }

        /// <summary>Serves an endpoint of the host from its own service instance.</summary>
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
