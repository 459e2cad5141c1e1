using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The way the scan control reaches a scan store destination.
    /// </summary>
    [DataContract]
    public enum ScanStoreProtocol
    {
        [EnumMember]
        LocalProxy,

        [EnumMember]
        NetTcp,

        [EnumMember]
        BinaryTcp,

        [EnumMember]
        CombinedNetTcpBinaryTcp
    }
}
