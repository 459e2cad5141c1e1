namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Imaging mode of a camera setting.
    /// </summary>
    public enum ImagingMode
    {
        Standard,
        HDR,
        GlowRemoval
    }
}
