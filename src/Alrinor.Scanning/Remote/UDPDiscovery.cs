using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.Remote
{
    /// <summary>
    /// Finds the scanners and simulators on the network: sends "hello" from each of this computer's IPv4 addresses to
    /// <see cref="TargetAddress"/> (the broadcast address) on <see cref="Port"/> and collects the <see cref="SystemInfo"/>
    /// that each <c>UDPDiscoveryServer</c> answers with, for one second.
    /// </summary>
    public static class UDPDiscovery
    {
        public const int Port = 51778;

        /// <summary>Where the request goes; a run that must stay on this machine sets the loopback address.</summary>
        public static IPAddress TargetAddress { get; set; } = IPAddress.Broadcast;

        private static readonly TimeSpan AnswerTime = TimeSpan.FromSeconds(1);
        private static readonly DataContractSerializer SystemInfoSerializer = new DataContractSerializer(typeof(SystemInfo));

        public static Dictionary<SystemInfo, IPEndPoint> GetDevices()
        {
            var devices = new Dictionary<SystemInfo, IPEndPoint>();
            byte[] hello = Encoding.ASCII.GetBytes("hello");
            var target = new IPEndPoint(TargetAddress, Port);
            foreach (IPAddress hostAddress in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (hostAddress.AddressFamily != AddressFamily.InterNetwork)
                {
                    continue;
                }
                using (var client = new UdpClient(new IPEndPoint(hostAddress, 0)) { EnableBroadcast = true })
                {
                    try
                    {
                        client.Send(hello, hello.Length, target);
                    }
                    catch (SocketException)
                    {
                        continue;
                    }
                    var end = DateTime.UtcNow + AnswerTime;
                    while (DateTime.UtcNow < end)
                    {
                        if (!client.Client.Poll(10000, SelectMode.SelectRead))
                        {
                            continue;
                        }
                        var remote = new IPEndPoint(IPAddress.Any, 0);
                        byte[] answer = client.Receive(ref remote);
                        using (var stream = new MemoryStream(answer))
                        {
                            devices[(SystemInfo)SystemInfoSerializer.ReadObject(stream)] = remote;
                        }
                    }
                }
            }
            return devices;
        }
    }
}
