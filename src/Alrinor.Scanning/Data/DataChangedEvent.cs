/*
 * Event arguments naming which project changed and how. Both values are fixed by the constructor,
 * and the private setters with [DataMember] let the serializer restore them.
 */
using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A project changed by a committed transaction.
    /// </summary>
    [DataContract]
    public class DataChangedEvent : EventArgs
    {
        public DataChangedEvent(Guid projectId, DataChangeType changeType)
        {
            this.ProjectId = projectId;
            this.ChangeType = changeType;
        }

        [DataMember]
        public Guid ProjectId { get; private set; }

        [DataMember]
        public DataChangeType ChangeType { get; private set; }
    }
}
