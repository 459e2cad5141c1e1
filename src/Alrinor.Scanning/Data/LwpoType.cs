using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The kind of a lightweight point overview image.
    /// </summary>
    [DataContract]
    public enum LwpoType
    {
        [EnumMember]
        Image,

        [EnumMember]
        Range,

        [EnumMember]
        Validity
    }
}
