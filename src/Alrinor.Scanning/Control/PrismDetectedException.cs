using System;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Thrown when the sensor detected a prism in the beam and the activity was cancelled.
    /// </summary>
    public class PrismDetectedException : Exception
    {
        public PrismDetectedException()
            : base("Prism detected")
        {
        }
    }
}
