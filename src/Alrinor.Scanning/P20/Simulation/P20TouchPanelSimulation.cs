/*
 * The touch panel in the simulator: it is calibrated, nothing touches it, and calibrating only
 * traces.
 */
using System.Diagnostics;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.P20.Simulation
{
    public class P20TouchPanelSimulation : ITouchPanel
    {
        private static readonly TraceSource Tracer = new TraceSource("TOUCHPANEL");

        public bool NeedsCalibration
        {
            get { return false; }
        }

        public void Calibrate()
        {
            Tracer.TraceInformation("Simulated touch calibration started");
        }

        public void ConfirmTouchCalibration()
        {
            Tracer.TraceInformation("Simulated touch calibration confirmed");
        }

        public TouchPoint[] GetTouchPoints()
        {
            return new TouchPoint[0];
        }
    }
}
