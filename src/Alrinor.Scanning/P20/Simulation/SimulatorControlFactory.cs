using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.P20.Simulation
{
  public class SimulatorControlFactory
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetServiceURL(string address, Binding b)
    {
      if (address == null)
      {
        return null;
      }

      if (b is NetTcpBinding)
      {
        return String.Format(@"net.tcp://{0}:{1}/{2}", address, 10000, "SimulatorControl");
      }
      else if (b is NetNamedPipeBinding)
      {
        return String.Format(@"net.pipe://{0}/{1}", address, "SimulatorControl");
      }

      throw new NotSupportedException();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Binding GetNetTcpBinding()
    {
      var binding = new NetTcpBinding();
      binding.MaxReceivedMessageSize = Int32.MaxValue;        // ~2GB
      binding.MaxBufferSize = Int32.MaxValue;
      binding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
      // buffered: Mono's streamed net.tcp channel serves one call a connection; and Mono takes no TimeSpan.MaxValue timeout
      binding.TransferMode = TransferMode.Buffered;
      binding.ReceiveTimeout = TimeSpan.FromMilliseconds(Int32.MaxValue);
      binding.OpenTimeout = TimeSpan.FromMilliseconds(Int32.MaxValue);
      binding.SendTimeout = TimeSpan.FromMilliseconds(Int32.MaxValue);
      binding.Security.Mode = SecurityMode.None;
      return binding;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Binding GetNamedPipeBinding()
    {
      var binding = new NetNamedPipeBinding();
      binding.MaxReceivedMessageSize = 50 * 1024 * 1024;        // 50MB
      binding.ReaderQuotas.MaxArrayLength = 50 * 1024 * 1024;
      binding.TransferMode = TransferMode.StreamedResponse;
      binding.ReceiveTimeout = TimeSpan.MaxValue;
      binding.OpenTimeout = TimeSpan.MaxValue;
      binding.SendTimeout = TimeSpan.MaxValue;
      binding.Security.Mode = NetNamedPipeSecurityMode.None;
      return binding;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static ISimulatorControl CreateTcp(string address)
    {
      // Evaluation of address turning it from a resolvable dns name to an IP address,
      // is ok because it should be the client's locally bound IP address (if they are the same or else local requests
      // will have to take a round trip through the network and back which is inefficient).
      var addresses = Dns.GetHostAddresses(Dns.GetHostName());
      if (addresses.Any(a => a.ToString() == address))
      {
        address = "localhost";
      }

      var b = GetNetTcpBinding();

      var url = GetServiceURL(address, b);
      return Alrinor.Scanning.Data.NetTcpChannels.Serialized(ChannelFactory<ISimulatorControl>.CreateChannel(b, new EndpointAddress(url)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static ISimulatorControl Create(string address)
    {
      // Evaluation of address turning it from a resolvable dns name to an IP address,
      // is ok because it should be the client's locally bound IP address (if they are the same or else local requests
      // will have to take a round trip through the network and back which is inefficient).
      var addresses = Dns.GetHostAddresses(Dns.GetHostName());
      if (addresses.Any(a => a.ToString() == address))
      {
        address = "localhost";
      }

      var b = GetNetTcpBinding();

      var url = GetServiceURL(address, b);
      var factory = new ChannelFactory<ISimulatorControl>(b);

      // The default max number of graph items in a message is 0x10000 (65536) and with so many points clouds we hit this
      // limit.  Given that the simulator server is local we just increase this to the max.
      foreach (var operation in factory.Endpoint.Contract.Operations)
      {
        foreach (var behavior in operation.Behaviors.OfType<System.ServiceModel.Description.DataContractSerializerOperationBehavior>())
        {
          behavior.MaxItemsInObjectGraph = Int32.MaxValue;        // 1<<30 would still work but might as well use the max.
        }
      }

      var proxy = factory.CreateChannel(new EndpointAddress(url));
      var asICommunicationObject = proxy as ICommunicationObject;
      asICommunicationObject.Open();
      return Alrinor.Scanning.Data.NetTcpChannels.Serialized(proxy);
    }
  }
}
