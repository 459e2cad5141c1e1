using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The memory history diagram of one boot of the scanner and the time span it shows.
    /// </summary>
    [DataContract]
    public class MemoryHistory
    {
        /// <summary>
        /// Gets or sets the number of boots in the log.
        /// </summary>
        [DataMember]
        public int BootCount { get; set; }

        [DataMember]
        public DateTime? BootTime { get; set; }

        /// <summary>
        /// Gets or sets the time at the left end of the diagram.
        /// </summary>
        [DataMember]
        public DateTime? FromTime { get; set; }

        /// <summary>
        /// Gets or sets the time at the right end of the diagram.
        /// </summary>
        [DataMember]
        public DateTime? ToTime { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the diagram reaches the present.
        /// </summary>
        [DataMember]
        public bool IsCurrent { get; set; }

        /// <summary>
        /// Gets or sets the diagram as an encoded image.
        /// </summary>
        [DataMember]
        public byte[] Data { get; set; }
    }
}
