/*
 * The WLAN in the simulator: the configuration, switch and states work as on the scanner, but no
 * access point is started. Once the switch enables it, the simulated access point counts this
 * computer as its connected device, so the UDP GPS server listens.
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

        protected override bool DeviceConnected
        {
            get { return true; }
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
