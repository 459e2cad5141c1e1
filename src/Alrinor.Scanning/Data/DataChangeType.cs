/*
 * Kinds of project change carried in DataChangedEvent.ChangeType; [EnumMember] lets the data
 * contract serializer transfer each value.
 */
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    [DataContract]
    public enum DataChangeType
    {
        [EnumMember]
        Created,

        [EnumMember]
        Modified,

        [EnumMember]
        Deleted
    }
}
