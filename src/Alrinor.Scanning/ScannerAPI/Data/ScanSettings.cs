namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Describes the picture resolution in pixel.
    /// </summary>
    public enum PictureResolution
    {
        Res1920 = 1920,
        Res960 = 960,
        Res640 = 640
    }

    /// <summary>
    /// Describes the white balance.
    /// </summary>
    public enum WhiteBalance
    {
        Sunny,
        Cloudy,
        ColdLight,
        WarmLight,
        Custom,
        None
    }
}
