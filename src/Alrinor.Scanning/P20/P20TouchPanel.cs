/*
 * Plain stand-in for the scanner's touch panel controller, a device of the scanner's display. It
 * exists only on the scanner: creating it fails with a message. The simulator uses
 * P20TouchPanelSimulation instead.
 */
using System;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.P20
{
    public class P20TouchPanel : ITouchPanel
    {
        public P20TouchPanel()
        {
            throw NoTouchPanel();
        }

        public bool NeedsCalibration
        {
            get { throw NoTouchPanel(); }
        }

        public void Calibrate()
        {
            throw NoTouchPanel();
        }

        public void ConfirmTouchCalibration()
        {
            throw NoTouchPanel();
        }

        public TouchPoint[] GetTouchPoints()
        {
            throw NoTouchPanel();
        }

        private static Exception NoTouchPanel()
        {
            return new NotSupportedException("No touch panel is attached: the touch panel exists only on the scanner.");
        }
    }
}
