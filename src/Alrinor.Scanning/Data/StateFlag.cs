using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A state a target of the check and adjust procedure can be in, see <see cref="CaATargetScanResult.Flags"/>.
    /// </summary>
    [DataContract]
    public enum StateFlag
    {
        /// <summary>The target was located.</summary>
        [EnumMember] TargetLocated
    }
}
