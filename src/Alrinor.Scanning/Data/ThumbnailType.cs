/*
 * Lists the subjects a thumbnail can show; as data contract members the values are serialized by
 * name.
 */
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// What a thumbnail shows.
    /// </summary>
    [DataContract]
    public enum ThumbnailType
    {
        [EnumMember]
        Project,

        [EnumMember]
        Setup,

        [EnumMember]
        Tag,

        [EnumMember]
        Bundle
    }
}
