namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// A decoded NMEA 0183 sentence: its kind and whether its checksum holds.
    /// </summary>
    public class NmeaSentence
    {
        public NmeaSentence(NmeaType nmeaType, bool validChecksum)
        {
            this.NmeaType = nmeaType;
            this.ValidChecksum = validChecksum;
        }

        public NmeaType NmeaType { get; private set; }

        public bool ValidChecksum { get; private set; }
    }
}
