/*
 * The WLAN in the simulator: the configuration, switch and states work as on the scanner, but no
 * access point is started; the simulated module is on whenever the switch enables it.
 */
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.P20.Simulation
{
    public class WifiManagerSimulation : WifiManager
    {
        public WifiManagerSimulation(IPowerManagement powerManagement)
            : base(powerManagement)
        {
        }

        protected override void StartAccessPoint(WifiConfiguration configuration)
        {
            Tracer.TraceInformation("Simulated access point {0} started", configuration.SSID);
        }

        protected override void StopAccessPoint()
        {
            Tracer.TraceInformation("Simulated access point stopped");
        }
    }
}
