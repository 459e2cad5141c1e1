using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// One scan store an activity group is broadcast to.
    /// </summary>
    [DataContract]
    public class ScanStoreDestination
    {
        [DataMember]
        public ScanStoreProtocol Protocol { get; set; }

        [DataMember]
        public string ServerDnsName { get; set; }

        [DataMember]
        public int ServerPort { get; set; }
    }
}
