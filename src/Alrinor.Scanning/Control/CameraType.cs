namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Which camera takes the images: the scanner's internal one or an external one.
    /// </summary>
    public enum CameraType
    {
        Internal,
        External
    }
}
