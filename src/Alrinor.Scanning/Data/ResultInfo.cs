using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Identifies a stored result and the address of the store that holds it.
    /// </summary>
    [DataContract]
    public class ResultInfo
    {
        public ResultInfo(Guid id, Guid projectId, Guid setupId, string address)
        {
            this.Id = id;
            this.ProjectId = projectId;
            this.SetupId = setupId;
            this.Address = address;
        }

        [DataMember]
        public Guid Id { get; private set; }

        [DataMember]
        public Guid ProjectId { get; private set; }

        [DataMember]
        public Guid SetupId { get; private set; }

        [DataMember]
        public string Address { get; private set; }
    }
}
