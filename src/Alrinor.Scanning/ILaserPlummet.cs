/*
 * Switches the laser plummet and sets its intensity, in one call or separately.
 */
using System;

namespace Alrinor.Scanning
{
    public interface ILaserPlummet : IDisposable
    {
        void SetPlummet(bool on, int intensity);
        bool PlummetActive { get; set; }
        int PlummetIntensity { get; set; }
    }
}
