using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The result of a target scan.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CaATargetScanResult))]
    public class TargetScanResult : ScanResult
    {
        public TargetScanResult(Guid id, Guid executionId, Guid projectId, Guid setupId, Guid activityId, DateTime begin, string name = null)
            : base(id, executionId, projectId, setupId, activityId, begin, name)
        {
        }

        [DataMember]
        public Target Target { get; set; }

        [DataMember]
        public Face Face { get; set; }

        [DataMember]
        public Coordinate MeasuredCenterFaceI { get; set; }

        [DataMember]
        public Coordinate MeasuredCenterFaceII { get; set; }

        [DataMember]
        public Vector NormalVectorFaceI { get; set; }

        [DataMember]
        public Vector NormalVectorFaceII { get; set; }

        [DataMember]
        public double PlaneDistanceFaceI { get; set; }

        [DataMember]
        public double PlaneDistanceFaceII { get; set; }

        [DataMember]
        public double TargetRotationFaceI { get; set; }

        [DataMember]
        public double TargetRotationFaceII { get; set; }

        /// <summary>
        /// Gets the center in the coordinates of the project, set by <see cref="UpdateCenterCoordinates"/>.
        /// </summary>
        [DataMember]
        public Coordinate Center { get; set; }

        public TargetScanResultState TargetScanResultState
        {
            get
            {
                if (this.MeasuredCenter != null)
                {
                    return TargetScanResultState.MeasurementSucceeded;
                }

                return this.NumScannedLines > 0 ? TargetScanResultState.MeasuredCenterMissing : TargetScanResultState.NotScanned;
            }
        }

        public bool HasTwoFaces => this.Face == Face.Both;
    }
}
