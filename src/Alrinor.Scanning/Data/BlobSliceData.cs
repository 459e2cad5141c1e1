using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Points at one blob slice of a project: its identifier, format and path within the project.
    /// </summary>
    [DataContract]
    public class BlobSliceData
    {
        public BlobSliceData(Guid blobSliceId, BinaryType binaryType, string path)
        {
            this.BlobSliceId = blobSliceId;
            this.BinaryType = binaryType;
            this.Path = path;
        }

        [DataMember]
        public Guid BlobSliceId { get; private set; }

        [DataMember]
        public BinaryType BinaryType { get; private set; }

        [DataMember]
        public string Path { get; private set; }

        /// <summary>
        /// Gets or sets the size of the blob in bytes, set when its result is finalized.
        /// </summary>
        [DataMember]
        public long Length { get; set; }
    }
}
