using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The result of a target scan of the check and adjust procedure.
    /// </summary>
    [DataContract]
    public class CaATargetScanResult : TargetScanResult
    {
        public CaATargetScanResult(Guid id, Guid executionId, Guid projectId, Guid setupId, Guid activityId, DateTime begin, string name = null)
            : base(id, executionId, projectId, setupId, activityId, begin, name)
        {
        }

        /// <summary>
        /// Gets or sets the instrument temperature during the scan, in degrees Celsius.
        /// </summary>
        [DataMember]
        public double Temperature { get; set; }

        [DataMember]
        public Tilt RawTiltAtTargetCenterFaceI { get; set; }

        [DataMember]
        public Tilt RawTiltAtTargetCenterFaceII { get; set; }

        [DataMember]
        public double? TwoFaceDeviationInDistance { get; set; }

        [DataMember]
        public double? TwoFaceDeviationInAzimuth { get; set; }

        [DataMember]
        public double? TwoFaceDeviationInElevation { get; set; }

        [DataMember]
        public bool? IsHighElevationTargetCandidate { get; set; }
    }
}
