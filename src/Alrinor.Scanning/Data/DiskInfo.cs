/*
 * An immutable snapshot of a disk's availability, writability and capacity, set once through the
 * constructor and serialized through [DataMember] on the private-set properties.
 * FileSystemManager.GetDiskInfo reports a missing or unready path as false, false, 0, 0.
 */
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// State and size of the disk behind a storage location.
    /// </summary>
    [DataContract]
    public class DiskInfo
    {
        public DiskInfo(bool available, bool canWrite, ulong totalBytes, ulong bytesFree)
        {
            this.Available = available;
            this.CanWrite = canWrite;
            this.TotalBytes = totalBytes;
            this.BytesFree = bytesFree;
        }

        [DataMember]
        public bool Available { get; private set; }

        [DataMember]
        public bool CanWrite { get; private set; }

        [DataMember]
        public ulong TotalBytes { get; private set; }

        [DataMember]
        public ulong BytesFree { get; private set; }
    }
}
