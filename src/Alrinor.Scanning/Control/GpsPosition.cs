using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// A position received as NMEA sentence from a GPS receiver, with its source and time of arrival.
    /// </summary>
    [DataContract]
    public class GpsPosition
    {
        public GpsPosition(string message, GpsPositionSource source)
        {
            Message = message;
            Source = source;
            ReceivedTime = DateTime.Now;
        }

        /// <summary>
        /// The NMEA sentence as received.
        /// </summary>
        [DataMember]
        public string Message { get; private set; }

        [DataMember]
        public GpsPositionSource Source { get; private set; }

        [DataMember]
        public DateTime ReceivedTime { get; private set; }

        /// <summary>
        /// True for a GGA sentence with a fix or an RMC sentence with status A (valid).
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (string.IsNullOrEmpty(Message) || Message[0] != '$')
                {
                    return false;
                }
                string[] fields = Message.Split('*')[0].Split(',');
                if (fields[0].Length < 6)
                {
                    return false;
                }
                string sentence = fields[0].Substring(3);
                int quality;
                if (sentence == "GGA")
                {
                    return fields.Length > 6 && int.TryParse(fields[6], out quality) && quality > 0;
                }
                if (sentence == "RMC")
                {
                    return fields.Length > 2 && fields[2] == "A";
                }
                return false;
            }
        }

        public override string ToString()
        {
            return string.Format("GPS position ({0}, {1:HH:mm:ss}): {2}", Source, ReceivedTime, Message);
        }
    }
}
