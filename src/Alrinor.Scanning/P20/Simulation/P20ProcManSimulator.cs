/*
 * Stands in for the scanner's process manager in the simulator. The simulated system ends by itself
 * when its run returns (the host program starts it again after a restart), so both requests are
 * only traced.
 */
using System.Diagnostics;
using Alrinor.Scanning.ApplicationControl;

namespace Alrinor.Scanning.P20.Simulation
{
    public class P20ProcManSimulator : IProcMan
    {
        private static readonly TraceSource Tracer = new TraceSource("PROCMAN");

        public void ShutdownSystem()
        {
            Tracer.TraceInformation("Simulated system shut down");
        }

        public void RestartSystem()
        {
            Tracer.TraceInformation("Simulated system restart");
        }
    }
}
