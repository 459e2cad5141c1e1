namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// How the exposure time of an image is found.
    /// </summary>
    public enum ImageExposureType
    {
        Automatic,
        Manual,
        AutomaticAdvanced
    }
}
