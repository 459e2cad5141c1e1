/*
 * The upside-down detector in the simulator: the simulated scanner always stands upright, so the
 * event is never raised.
 */
using System;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.P20.Simulation
{
    public class P20UpdateSideDownDetectorSimulation : IUpsideDownDetector
    {
        public bool UpsideDown
        {
            get { return false; }
        }

        public event EventHandler<UpsideDownEventArgs> UpsideDownChanged
        {
            add { }
            remove { }
        }

        public void Dispose()
        {
        }
    }
}
