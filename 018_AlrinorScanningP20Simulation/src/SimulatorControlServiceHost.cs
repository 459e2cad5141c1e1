using System;
using System.Diagnostics;
using System.ServiceModel;

namespace Alrinor.Scanning.P20.Simulation
{
    /// <summary>
    /// Opens the simulator control service at net.tcp://localhost:10000/SimulatorControl, the address
    /// and binding that SimulatorControlFactory's clients use.
    /// </summary>
    public class SimulatorControlServiceHost : IDisposable
    {
        private static readonly TraceSource Tracer = new TraceSource("SIMULATORCONTROL");
        private ServiceHost _serviceHost;

        public SimulatorControlServiceHost(ISimulatorControl simulatorControl)
        {
            _serviceHost = new ServiceHost(simulatorControl);
            var binding = SimulatorControlFactory.GetNetTcpBinding();
            string url = SimulatorControlFactory.GetServiceURL("localhost", binding);
            _serviceHost.AddServiceEndpoint(typeof(ISimulatorControl), binding, url);
            _serviceHost.Faulted += (sender, args) => Tracer.TraceEvent(TraceEventType.Warning, 0, "SimulatorControl WCF Service faulted");
            _serviceHost.Open();
            Tracer.TraceInformation("SimulatorControl WCF Service is listening at {0}", url);
        }

        public void Dispose()
        {
            if (_serviceHost != null)
            {
                _serviceHost.Close();
                _serviceHost = null;
            }
        }
    }
}
