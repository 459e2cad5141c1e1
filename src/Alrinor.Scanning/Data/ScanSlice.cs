using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A stored slice of the scan data of a result; the session tells the scan it belongs to (0 for face I, 1 for face II).
    /// </summary>
    [DataContract]
    public class ScanSlice
    {
        public ScanSlice(int session, BlobSliceData blobSliceData)
        {
            this.Session = session;
            this.BlobSliceData = blobSliceData;
        }

        [DataMember]
        public int Session { get; private set; }

        [DataMember]
        public BlobSliceData BlobSliceData { get; private set; }
    }
}
