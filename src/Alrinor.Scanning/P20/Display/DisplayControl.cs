/*
 * Forwards brightness reads and writes to the base board without caching.
 */
using System;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.P20.Display
{
    /// <summary>
    /// The display's backlight, set through the base board in percent (0..100).
    /// </summary>
    public class DisplayControl : IDisplayControl
    {
        private readonly IP20BaseBoard _baseBoard;

        public DisplayControl(IP20BaseBoard baseBoard)
        {
            _baseBoard = baseBoard;
        }

        public int GetBrightness()
        {
            return _baseBoard.DisplayBrightness;
        }

        public void SetBrightness(int targetBrightness)
        {
            // Out-of-range requests are clamped, not rejected: 130 is written as 100 and -5 as 0.
            _baseBoard.DisplayBrightness = Math.Max(0, Math.Min(100, targetBrightness));
        }
    }
}
