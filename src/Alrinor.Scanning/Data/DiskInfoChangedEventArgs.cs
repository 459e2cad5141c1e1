/*
 * Event arguments that pair a storage location with its DiskInfo snapshot; the constructor sets
 * both, and they travel through the data contract.
 */
using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    [DataContract]
    public class DiskInfoChangedEventArgs : EventArgs
    {
        public DiskInfoChangedEventArgs(StorageLocation location, DiskInfo diskInfo)
        {
            this.Location = location;
            this.DiskInfo = diskInfo;
        }

        [DataMember]
        public StorageLocation Location { get; private set; }

        [DataMember]
        public DiskInfo DiskInfo { get; private set; }
    }
}
