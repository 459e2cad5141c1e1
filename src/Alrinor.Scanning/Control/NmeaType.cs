namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// The kind of an NMEA 0183 sentence, from the last three letters of its address field ("$GPZDA" is <see cref="Zda"/>).
    /// </summary>
    public enum NmeaType
    {
        Unknown,

        /// <summary>Time and date (UTC day, month, year, local zone).</summary>
        Zda
    }
}
