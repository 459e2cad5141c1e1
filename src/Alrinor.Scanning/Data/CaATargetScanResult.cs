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

        [DataMember]
        public bool? IsHighElevationTarget { get; set; }

        /// <summary>
        /// Gets or sets whether the deviation between the centers of both faces lies within the limits; null before the check.
        /// </summary>
        [DataMember]
        public bool? IsTwoFaceDeviationInRanage { get; set; }

        /// <summary>
        /// Gets or sets where the target was located; null while it is not.
        /// </summary>
        [DataMember]
        public Coordinate TargetLocation { get; set; }

        /// <summary>
        /// Gets the state flags of the target.
        /// </summary>
        public IDictionary<StateFlag, bool> Flags
        {
            get { return new Dictionary<StateFlag, bool> { { StateFlag.TargetLocated, this.TargetLocation != null } }; }
        }

        /// <summary>
        /// Gets whether the target center was measured.
        /// </summary>
        public bool Success
        {
            get { return this.State == ResultState.Success && this.TargetScanResultState == TargetScanResultState.MeasurementSucceeded; }
        }

        /// <summary>
        /// Gets whether the target was measured in both faces.
        /// </summary>
        public bool Status
        {
            get { return this.TwoFaceDeviationInDistance.HasValue; }
        }

        /// <summary>
        /// Gets whether the target is a high elevation target.
        /// </summary>
        public bool SpecialCase
        {
            get { return this.IsHighElevationTarget.GetValueOrDefault(); }
        }

        /// <summary>
        /// Gets the number in the name of the target (the first digits in it), to order the targets by; 0 without digits.
        /// </summary>
        public int NamingDigit
        {
            get
            {
                string name = string.IsNullOrEmpty(this.Name) ? this.Target?.Id : this.Name;
                string digits = new string((name ?? string.Empty).SkipWhile(c => !char.IsDigit(c)).TakeWhile(char.IsDigit).ToArray());
                int number;
                return int.TryParse(digits, out number) ? number : 0;
            }
        }
    }
}
