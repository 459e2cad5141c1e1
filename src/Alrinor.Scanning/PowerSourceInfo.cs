using System.Runtime.Serialization;

namespace Alrinor.Scanning
{
    /// <summary>
    /// State of one power source (battery or external supply).
    /// </summary>
    [DataContract]
    public class PowerSourceInfo
    {
        [DataMember]
        public PowerSourceType Type { get; set; }

        [DataMember]
        public bool Available { get; set; }

        [DataMember]
        public bool ReadyToUse { get; set; }

        [DataMember]
        public bool Active { get; set; }

        /// <summary>
        /// Remaining capacity in percent.
        /// </summary>
        [DataMember]
        public int RemainingCapacity { get; set; }

        /// <summary>
        /// Remaining run time in minutes.
        /// </summary>
        [DataMember]
        public int RemainingRunTime { get; set; }

        [DataMember]
        public bool Cold { get; set; }
    }
}
