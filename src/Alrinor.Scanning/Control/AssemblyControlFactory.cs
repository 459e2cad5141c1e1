/*
 * Builds WCF client proxies for the IAssemblyControl contract over net.tcp, plus the bindings and
 * endpoint URLs they use. Open resolves the target address, takes the binding from
 * GetNetTcpBinding and the URL from GetServiceURL, and raises the serializer's object-graph limit
 * on every operation. It then opens the channel and returns what NetTcpChannels.Serialized makes
 * of it. Open never uses the named-pipe binding or the pipe branch of GetServiceURL.
 */
using System;
using System.Linq;

using System.Net;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace Alrinor.Scanning.Control
{
    public class AssemblyControlFactory : IAssemblyControlFactory
    {
        /// <summary>
        /// NoInlining keeps GetExecutingAssembly resolving to this assembly rather than to a caller
        /// the body could be inlined into. The result is the local assembly's version, not the
        /// remote service's.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Version GetAssemblyControlVersion()
        {
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetServiceURL(string address, Binding b)
        {
            // A null address gives a null URL instead of an exception. In Open that null is then
            // passed to the EndpointAddress constructor.
            if (address == null)
            {
                return null;
            }
            if (b is NetTcpBinding)
            {
                return string.Format("net.tcp://{0}:{1}/{2}", address, "10000", "AssemblyControl");
            }
            if (b is NetNamedPipeBinding)
            {
                return string.Format("net.pipe://{0}/{1}", address, "AssemblyControl");
            }
            // Any other binding type ends here, and so does a null binding, since the is-tests are
            // false for null.
            throw new NotSupportedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Binding GetNetTcpBinding()
        {
            TimeSpan timeSpan = new TimeSpan(1, 0, 0);
            int num = 2147483647;
            NetTcpBinding netTcpBinding = new NetTcpBinding();
            // In buffered mode WCF requires MaxBufferSize to equal MaxReceivedMessageSize, so both
            // take the same int.MaxValue figure.
            netTcpBinding.MaxBufferSize = num;
            netTcpBinding.MaxReceivedMessageSize = (long)num;
            netTcpBinding.ReaderQuotas.MaxArrayLength = 2147483647;
            netTcpBinding.ReaderQuotas.MaxBytesPerRead = 2147483647;
            // All four timeouts are one hour, from new TimeSpan(1, 0, 0), in place of the library
            // defaults.
            netTcpBinding.OpenTimeout = timeSpan;
            netTcpBinding.ReceiveTimeout = timeSpan;
            netTcpBinding.SendTimeout = timeSpan;
            netTcpBinding.CloseTimeout = timeSpan;
            // buffered: Mono's streamed net.tcp channel serves one call a connection
            netTcpBinding.TransferMode = TransferMode.Buffered;
            netTcpBinding.Security.Mode = SecurityMode.None;
            return netTcpBinding;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Binding GetNamedPipeBinding()
        {
            TimeSpan timeSpan = new TimeSpan(1, 0, 0);
            NetNamedPipeBinding netNamedPipeBinding = new NetNamedPipeBinding();
            // The pipe binding is capped at 52428800 bytes (50 × 1024 × 1024), far below the TCP
            // limits. MaxBytesPerRead keeps its default here.
            netNamedPipeBinding.MaxBufferSize = 52428800;
            netNamedPipeBinding.MaxReceivedMessageSize = 52428800L;
            netNamedPipeBinding.ReaderQuotas.MaxArrayLength = 52428800;
            netNamedPipeBinding.OpenTimeout = timeSpan;
            netNamedPipeBinding.ReceiveTimeout = timeSpan;
            netNamedPipeBinding.SendTimeout = timeSpan;
            netNamedPipeBinding.CloseTimeout = timeSpan;
            netNamedPipeBinding.Security.Mode = NetNamedPipeSecurityMode.None;
            return netNamedPipeBinding;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IAssemblyControl Create(string address)
        {
            return new AssemblyControlFactory().Open(address);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAssemblyControl Open(string address)
        {
            // Only IP address strings are compared. When the address matches one of this machine's
            // addresses it becomes localhost, but a host name is never rewritten. DNS errors
            // propagate out of Open.
            string hostName = Dns.GetHostName();
            IPAddress[] hostAddresses = Dns.GetHostAddresses(hostName);
            if (hostAddresses.Any((IPAddress a) => a.ToString() == address))
            {
                address = "localhost";
            }
            Binding netTcpBinding = AssemblyControlFactory.GetNetTcpBinding();
            string serviceURL = AssemblyControlFactory.GetServiceURL(address, netTcpBinding);
            ChannelFactory<IAssemblyControl> channelFactory = new ChannelFactory<IAssemblyControl>(netTcpBinding);
            // MaxItemsInObjectGraph must be set before CreateChannel, because that call opens the
            // factory and fixes its description.
            foreach (OperationDescription operationDescription in channelFactory.Endpoint.Contract.Operations)
            {
                foreach (DataContractSerializerOperationBehavior dataContractSerializerOperationBehavior in from behavior in operationDescription.Behaviors
                                                                                                            where behavior is DataContractSerializerOperationBehavior
                                                                                                            select (DataContractSerializerOperationBehavior)behavior)
                {
                    dataContractSerializerOperationBehavior.MaxItemsInObjectGraph = 2147483647;
                }
            }
            IAssemblyControl assemblyControl = channelFactory.CreateChannel(new EndpointAddress(serviceURL));
            ((ICommunicationObject)assemblyControl).Open();
            return Alrinor.Scanning.Data.NetTcpChannels.Serialized(assemblyControl);
        }
    }
}
