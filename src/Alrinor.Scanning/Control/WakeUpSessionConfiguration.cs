using System;
using System.Runtime.Serialization;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// An unattended wake-up session: from the start date and time the scanner runs the scan of
    /// <see cref="ScanParameter"/> every <see cref="IntervalTime"/>, <see cref="NoOfRepeats"/> times, into
    /// the monitoring project of the given store.
    /// </summary>
    [DataContract]
    public class WakeUpSessionConfiguration
    {
        [DataMember]
        public WakeUpSwitch WakeUpActive { get; set; }

        [DataMember]
        public ScanStoreConnection StorageServerConnection { get; set; }

        [DataMember]
        public string MonitoringProject { get; set; }

        [DataMember]
        public string StationId { get; set; }

        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public TimeSpan StartTime { get; set; }

        [DataMember]
        public TimeSpan IntervalTime { get; set; }

        [DataMember]
        public int NoOfRepeats { get; set; }

        [DataMember]
        public Measurement.ScanParameter ScanParameter { get; set; }

        /// <summary>
        /// Estimated duration of one run.
        /// </summary>
        [DataMember]
        public TimeSpan EstimatedTime { get; set; }

        /// <summary>
        /// Date and time of the first run.
        /// </summary>
        public DateTime StartDateTime
        {
            get { return StartDate.Date + StartTime; }
        }

        /// <summary>
        /// The activities of one run.
        /// </summary>
        public ActivityGroup GetActivityGroup(double currentAz, bool lookupTableAvailable, bool existingResult)
        {
            return new ActivityGroup("Wake Up Session",
                ScanParameter.CreateActivities(currentAz, null, lookupTableAvailable, existingResult, null));
        }

        /// <summary>
        /// A copy of this configuration (its scan parameter and store connection shared).
        /// </summary>
        public WakeUpSessionConfiguration CloneT()
        {
            return (WakeUpSessionConfiguration)MemberwiseClone();
        }
    }
}
