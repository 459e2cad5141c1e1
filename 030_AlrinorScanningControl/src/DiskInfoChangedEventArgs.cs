using System;
using System.Runtime.Serialization;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Carries the new disk information of one storage location.
    /// </summary>
    [DataContract]
    public class DiskInfoChangedEventArgs : EventArgs
    {
        public DiskInfoChangedEventArgs(StorageLocation location, DiskInfo diskInfo)
        {
            Location = location;
            DiskInfo = diskInfo;
        }

        [DataMember]
        public StorageLocation Location { get; private set; }

        [DataMember]
        public DiskInfo DiskInfo { get; private set; }
    }
}
