/*
 * Publishes an IAssemblyControl implementation on a port-sharing host and logs the address. The
 * port and path come from the same factory URL the clients connect to. Dispose closes the host.
 */
using System;
using System.Diagnostics;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.AssemblyControl
{
    /// <summary>
    /// Serves the assembly control service at the address AssemblyControlFactory's clients use,
    /// net.tcp://localhost:10000/AssemblyControl; the port is shared with the scan store.
    /// </summary>
    public class AssemblyControlServiceHost : IDisposable
    {
        private static readonly TraceSource Tracer = new TraceSource("ASSEMBLYCONTROL");
        private SharedPortServiceHost _serviceHost;

        public AssemblyControlServiceHost(IAssemblyControl assemblyControlService)
        {
            var url = new Uri(AssemblyControlFactory.GetServiceURL("localhost", AssemblyControlFactory.GetNetTcpBinding()));
            // The URL's path without its leading slash names the endpoint: for example,
            // /AssemblyControl becomes AssemblyControl on port 10000.
            _serviceHost = new SharedPortServiceHost(url.Port, typeof(IAssemblyControl), url.AbsolutePath.TrimStart('/'), assemblyControlService);
            Tracer.TraceInformation("AssemblyControl WCF Service is listening at {0}", url);
        }

        public void Dispose()
        {
            // Setting the field to null makes a second Dispose call do nothing.
            if (_serviceHost != null)
            {
                _serviceHost.Dispose();
                _serviceHost = null;
            }
        }
    }
}
