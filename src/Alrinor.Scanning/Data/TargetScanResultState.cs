using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Whether a target was scanned and its center measured.
    /// </summary>
    [DataContract]
    public enum TargetScanResultState
    {
        /// <summary>The target center was measured.</summary>
        [EnumMember] MeasurementSucceeded = 0,

        /// <summary>The target was scanned, but no center was found.</summary>
        [EnumMember] MeasuredCenterMissing,

        /// <summary>The target was not scanned.</summary>
        [EnumMember] NotScanned
    }
}
