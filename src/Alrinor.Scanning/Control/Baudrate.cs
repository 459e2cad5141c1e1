namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Baud rate of the PPS/NMEA synchronisation port.
    /// </summary>
    public enum Baudrate
    {
        Default
    }
}
