using System.Linq;
using System.Net;
using Alrinor.Scanning;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Remote;
using Xunit;

namespace Alrinor.Tests
{
    public class DiscoveryTests
    {
        /// <summary>
        /// A client finds a scanner as the scanner announces itself (016's UDPDiscoveryServer on UDP 51778) and reads
        /// its SystemInfo from the answer. The request goes to this machine only (loopback instead of the broadcast).
        /// </summary>
        [Fact]
        public void GetDevicesFindsTheServerOnThisMachine()
        {
            var info = new SystemInfo { SerialNr = "1700123", InstrumentType = "ScanStationP20", MachineName = "sim", FirmwareNr = "1.2.3" };
            IPAddress target = UDPDiscovery.TargetAddress;
            UDPDiscovery.TargetAddress = IPAddress.Loopback;
            using (var server = new UDPDiscoveryServer())
            {
                server.Start(UDPDiscovery.Port, info);

                var found = UDPDiscovery.GetDevices().Keys.SingleOrDefault(d => d.SerialNr == info.SerialNr);

                Assert.NotNull(found);
                Assert.Equal("ScanStationP20", found.InstrumentType);
                Assert.Equal("sim", found.MachineName);
                Assert.Equal("1.2.3", found.FirmwareNr);
            }
            UDPDiscovery.TargetAddress = target;
        }
    }
}
