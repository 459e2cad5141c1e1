using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The kind of a link between two setups; carried over the remote API as its number.
    /// </summary>
    [DataContract]
    public enum LinkType : short
    {
        [EnumMember]
        Unknown = 0
    }
}
