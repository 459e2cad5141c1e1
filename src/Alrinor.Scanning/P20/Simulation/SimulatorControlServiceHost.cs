using System;
using System.Diagnostics;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.P20.Simulation
{
    /// <summary>
    /// Serves the simulator control service at the address SimulatorControlFactory's clients use,
    /// net.tcp://localhost:10000/SimulatorControl; the port is shared with the scan store.
    /// </summary>
    public class SimulatorControlServiceHost : IDisposable
    {
        private static readonly TraceSource Tracer = new TraceSource("SIMULATORCONTROL");
        private SharedPortServiceHost _serviceHost;

        public SimulatorControlServiceHost(ISimulatorControl simulatorControl)
        {
            var url = new Uri(SimulatorControlFactory.GetServiceURL("localhost", SimulatorControlFactory.GetNetTcpBinding()));
            _serviceHost = new SharedPortServiceHost(url.Port, typeof(ISimulatorControl), url.AbsolutePath.TrimStart('/'), simulatorControl);
            Tracer.TraceInformation("SimulatorControl WCF Service is listening at {0}", url);
        }

        public void Dispose()
        {
            if (_serviceHost != null)
            {
                _serviceHost.Dispose();
                _serviceHost = null;
            }
        }
    }
}
