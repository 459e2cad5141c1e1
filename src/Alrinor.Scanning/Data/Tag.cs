using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A note attached to a project or to one of its setups, with an optional position, file and thumbnail.
    /// </summary>
    [DataContract]
    public class Tag
    {
        public Tag(Guid projectId, string name)
            : this(projectId, Guid.Empty, name)
        {
        }

        public Tag(Guid projectId, Guid setupId, string name)
        {
            this.Id = Guid.NewGuid();
            this.ProjectId = projectId;
            this.SetupId = setupId;
            this.Name = name;
            this.Created = DateTime.Now;
        }

        [DataMember]
        public Guid Id { get; private set; }

        [DataMember]
        public Guid ProjectId { get; private set; }

        /// <summary>
        /// The setup the tag belongs to; <see cref="Guid.Empty"/> for a project tag.
        /// </summary>
        [DataMember]
        public Guid SetupId { get; private set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public DateTime Created { get; private set; }

        [DataMember]
        public long ModificationIndex { get; set; }

        [DataMember]
        public Vector Position { get; set; }

        [DataMember]
        public string MimeType { get; set; }

        [DataMember]
        public string Filename { get; set; }

        [DataMember]
        public BlobSliceData Blob { get; set; }

        [DataMember]
        public Guid ThumbnailId { get; set; }
    }
}
