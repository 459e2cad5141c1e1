using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The result of an activity that records scan or image data.
    /// </summary>
    [DataContract]
    public class ScanResult : Result
    {
        public ScanResult(Guid id, Guid executionId, Guid projectId, Guid setupId, Guid activityId, DateTime begin, string name = null)
            : base(id, executionId, projectId, setupId, activityId, begin, name)
        {
        }

        [DataMember]
        public SensorWindow Window { get; set; }

        [DataMember]
        public int NumAz { get; set; }

        [DataMember]
        public int NumEl { get; set; }

        [DataMember]
        public int NumOfBackScanLines { get; set; }

        [DataMember]
        public int NumScannedLines { get; set; }

        [DataMember]
        public int NumInvalidTiltLines { get; set; }

        /// <summary>
        /// Gets or sets the number of returns recorded for each point.
        /// </summary>
        [DataMember]
        public int NumReturns { get; set; }

        /// <summary>
        /// Gets or sets the format the scan data is stored in.
        /// </summary>
        [DataMember]
        public BinaryType BinaryType { get; set; }

        [DataMember]
        public ScanMode ScanMode { get; set; }

        [DataMember]
        public QualityType Quality { get; set; }

        [DataMember]
        public bool UpsideDown { get; set; }

        [DataMember]
        public bool CompensatorState { get; set; }

        [DataMember]
        public Version HardwareRevision { get; set; }

        [DataMember]
        public EnvironmentalCorrection EnvironmentalCorrection { get; set; }
    }
}
