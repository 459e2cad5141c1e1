/*
 * Lists the outcomes a result can end with: success, error, cancellation, timeout, instrument
 * warnings, aborts and failed measurements. Each value is serialised by its member name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The state of a <see cref="Result"/>.
    /// </summary>
    [DataContract]
    public enum ResultState
    {
        /// <summary>
        /// As the first member, Undefined has the value 0 and is the default of an unset field of
        /// this type.
        /// </summary>
        [EnumMember] Undefined,
        [EnumMember] Success,
        [EnumMember] Error,
        [EnumMember] Cancelled,
        [EnumMember] Timeout,
        [EnumMember] OutOfRange,
        [EnumMember] WarningTiltOutOfRange,
        [EnumMember] WarningPrismDetectionTriggered,
        [EnumMember] WarningTargetAtElevationCutoff,
        [EnumMember] AbortedUnknownState,
        [EnumMember] AbortedFirstAxisError,
        [EnumMember] AbortedSecondAxisError,
        [EnumMember] AbortedThirdAxisError,
        [EnumMember] AbortedUnknownAxisError,
        [EnumMember] AbortAfterTiltFailure,
        [EnumMember] AbortAfterReconnectFailure,
        [EnumMember] DistanceMeasureFailed,
        [EnumMember] TiltMeasureFailed,
        [EnumMember] BlockageDetected,
        [EnumMember] TruncatedScanBlockingDetected,
        [EnumMember] TargetNotFound
    }
}
