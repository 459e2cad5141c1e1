using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Where a scan store keeps its data: the scanner's (or host's) own data folder, or a USB device.
    /// </summary>
    [DataContract]
    public enum StorageLocation
    {
        [EnumMember]
        InternalMemory,

        [EnumMember]
        ExternalUsb
    }
}
