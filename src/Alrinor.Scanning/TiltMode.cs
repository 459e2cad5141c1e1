namespace Alrinor.Scanning
{
    /// <summary>
    /// mode used to fetch tilt data
    /// </summary>
    public enum TiltMode
    {
        TILT_MODE_RAW       = 0,
        TILT_MODE_CORRECTED = 1,
        TILT_MODE_PLANE     = 2,
        V2PlusAz,
        Bubble,
        V2PlusGyro
    }
}
