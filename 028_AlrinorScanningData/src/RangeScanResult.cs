using System;
using System.Collections.Generic;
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
        }

        [DataMember]
        public int NumReturns { get; set; }

        [DataMember]
        public bool DoubleScan { get; set; }
    }
}
