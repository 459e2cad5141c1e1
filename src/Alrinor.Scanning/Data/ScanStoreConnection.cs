/*
 * Carries the scan store host address with two ports, one for the net.tcp service and one for
 * binary RPC. The one-argument constructor fills in 10000 and 10001.
 */
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Address and ports of the scan store the scan control writes its results to.
    /// </summary>
    [DataContract]
    public class ScanStoreConnection
    {
        public const int DefaultNetTcpPort = 10000;

        public const int DefaultBinaryRpcPort = 10001;

        public ScanStoreConnection(string address)
            : this(address, DefaultNetTcpPort, DefaultBinaryRpcPort)
        {
        }

        /// <summary>
        /// The values are stored as given; the address and ports are not checked here.
        /// </summary>
        public ScanStoreConnection(string address, int netTcpPort, int binaryRpcPort)
        {
            this.Address = address;
            this.NetTcpPort = netTcpPort;
            this.BinaryRpcPort = binaryRpcPort;
        }

        [DataMember]
        public string Address { get; private set; }

        [DataMember]
        public int NetTcpPort { get; private set; }

        [DataMember]
        public int BinaryRpcPort { get; private set; }
    }
}
