using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The result of a range scan.
    /// </summary>
    [DataContract]
    public class RangeScanResult : ScanResult
    {
        public RangeScanResult(Guid id, Guid executionId, Guid projectId, Guid setupId, Guid activityId, DateTime begin, string name = null)
            : base(id, executionId, projectId, setupId, activityId, begin, name)
        {
            this.Lwpos = new Dictionary<LwpoType, Lwpo>();
        }

        [DataMember]
        public bool DoubleScan { get; set; }

        /// <summary>
        /// Gets or sets the stored LWPO slices of the scan by their type.
        /// </summary>
        [DataMember]
        public Dictionary<LwpoType, Lwpo> Lwpos { get; set; }

        /// <summary>
        /// Gets the number of points recorded, for display.
        /// </summary>
        public string NoOfPoints
        {
            get { return ((long)this.NumScannedLines * this.NumEl).ToString("N0", CultureInfo.CurrentCulture); }
        }
    }
}
