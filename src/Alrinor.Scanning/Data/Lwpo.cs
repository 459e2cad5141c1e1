using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A stored LWPO slice of a range scan: its type, where it is stored and the checksum of its data.
    /// </summary>
    [DataContract]
    public class Lwpo
    {
        public Lwpo(LwpoType lwpoTypeId, BlobSliceData blobSliceData, uint crc32)
        {
            this.LwpoTypeId = lwpoTypeId;
            this.BlobSliceData = blobSliceData;
            this.Crc32 = crc32;
        }

        [DataMember]
        public LwpoType LwpoTypeId { get; private set; }

        [DataMember]
        public BlobSliceData BlobSliceData { get; private set; }

        /// <summary>
        /// Gets the CRC-32 of the slice data.
        /// </summary>
        [DataMember]
        public uint Crc32 { get; private set; }
    }
}
