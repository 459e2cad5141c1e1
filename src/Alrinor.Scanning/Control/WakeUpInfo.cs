using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Whether a wake-up session is armed or running, and how long one run is estimated to take.
    /// </summary>
    [DataContract]
    public class WakeUpInfo
    {
        [DataMember]
        public bool IsWakeUpActive { get; set; }

        [DataMember]
        public bool IsWakeUpRunning { get; set; }

        [DataMember]
        public TimeSpan EstimatedTime { get; set; }
    }
}
