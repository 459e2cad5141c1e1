using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Whether a target of the check and adjust procedure is also scanned from the second station.
    /// </summary>
    [DataContract]
    public enum StationTwoAffiliation
    {
        /// <summary>Not decided yet.</summary>
        [EnumMember] Undetermined
    }
}
