/*
 * The display in the simulator: it keeps the brightness set, in percent (0..100).
 */
using System;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.P20.Simulation
{
    public class DisplayControlSimulation : IDisplayControl
    {
        private int _brightness = 100;

        public int GetBrightness()
        {
            return _brightness;
        }

        public void SetBrightness(int targetBrightness)
        {
            _brightness = Math.Max(0, Math.Min(100, targetBrightness));
        }
    }
}
