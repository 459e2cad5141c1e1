/*
 * Data contract that reports the PPS/NMEA synchronisation counters, the last NMEA message received
 * and the measured clock drift, both in total milliseconds and in parts per million.
 */
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// State of the PPS/NMEA time synchronisation.
    /// </summary>
    [DataContract]
    public class SynchInfo
    {
        public SynchInfo()
        {
            // Starts the message as empty text rather than null; deserialisation does not run this
            // constructor.
            LastReceivedNmeaMessage = string.Empty;
        }

        [DataMember]
        public int SynchronisationCounter { get; set; }

        [DataMember]
        public string LastReceivedNmeaMessage { get; set; }

        [DataMember]
        public int NmeaChecksumFailureCounter { get; set; }

        [DataMember]
        public int NmeaWithoutPpsCounter { get; set; }

        [DataMember]
        public double TotalDriftInMs { get; set; }

        [DataMember]
        public double DriftInPpm { get; set; }
    }
}
