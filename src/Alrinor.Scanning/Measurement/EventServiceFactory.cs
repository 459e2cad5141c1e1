using System.ServiceModel;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// Address of the scanner's <see cref="EventService"/> and the client proxy to it. Its net.tcp port is its own
    /// (see <see cref="ScanControlFactory"/>).
    /// </summary>
    public static class EventServiceFactory
    {
        public const int NetTcpPort = 10003;
        public const string ServicePath = "EventService";

        public static string GetServiceURL(string address)
        {
            return string.Format("net.tcp://{0}:{1}/{2}", address, NetTcpPort, ServicePath);
        }

        public static IEventService Create(string address)
        {
            return NetTcpChannels.Serialized(ChannelFactory<IEventService>.CreateChannel(ScanControlFactory.GetNetTcpBinding(),
                new EndpointAddress(GetServiceURL(address))));
        }
    }
}
