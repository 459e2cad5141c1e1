namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Where a GPS position came from.
    /// </summary>
    public enum GpsPositionSource
    {
        TCPServer,
        UDP
    }
}
