namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Tilt compensation setting of the scanner configuration.
    /// </summary>
    public enum TiltCompensation
    {
        Off,
        /// <summary>Measurements are corrected with the live tilt of the tilt sensor.</summary>
        Dynamic,
        /// <summary>The scanner has no compensation feature: always off.</summary>
        Unsupported
    }
}
