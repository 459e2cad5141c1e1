/*
 * Keeps a serializable named group within a project. The constructor gives it a new id and stamps
 * Created from the local clock. Name, modification counter and thumbnail id stay settable
 * afterwards.
 */
using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A named group of links within a project.
    /// </summary>
    [DataContract]
    public class Bundle
    {
        public Bundle(Guid projectId, string name)
        {
            this.Id = Guid.NewGuid();
            this.ProjectId = projectId;
            this.Name = name;
            // Local time, not UTC.
            this.Created = DateTime.Now;
        }

        [DataMember]
        public Guid Id { get; private set; }

        [DataMember]
        public Guid ProjectId { get; private set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DateTime Created { get; private set; }

        [DataMember]
        public long ModificationIndex { get; set; }

        [DataMember]
        public Guid ThumbnailId { get; set; }
    }
}
