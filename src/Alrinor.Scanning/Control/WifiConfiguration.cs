/*
 * Plain data contract that carries the user's Wi-Fi switch, the interface state, the connection
 * type and the network name, key and address, each of them serialised as a data member.
 */
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Wi-Fi settings and state of the scanner.
    /// </summary>
    [DataContract]
    public class WifiConfiguration
    {
        [DataMember]
        public WifiSwitch WifiSwitch { get; set; }

        [DataMember]
        public WifiState State { get; set; }

        [DataMember]
        public WifiConnectionType WifiConnectionType { get; set; }

        [DataMember]
        public string SSID { get; set; }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string IPAddress { get; set; }
    }
}
