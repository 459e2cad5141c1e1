using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A small image of a project, setup, tag or bundle; the image bytes are kept as a blob slice.
    /// </summary>
    [DataContract]
    public class Thumbnail
    {
        public Thumbnail(Guid projectId, ThumbnailType type, int codecFormat)
        {
            this.Id = Guid.NewGuid();
            this.ProjectId = projectId;
            this.Type = type;
            this.CodecFormat = codecFormat;
        }

        [DataMember]
        public Guid Id { get; private set; }

        [DataMember]
        public Guid ProjectId { get; private set; }

        [DataMember]
        public ThumbnailType Type { get; private set; }

        /// <summary>
        /// Format of the image codec the blob is written with.
        /// </summary>
        [DataMember]
        public int CodecFormat { get; private set; }

        [DataMember]
        public BlobSliceData BlobData { get; set; }
    }
}
