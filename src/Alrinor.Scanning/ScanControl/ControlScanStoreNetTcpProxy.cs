/*
 * Forwards every IControlScanStore call to a WCF client channel created for the store's
 * ControlScanStore endpoint, and returns the channel's results unchanged. The channel is wrapped
 * by NetTcpChannels.Serialized, and its operation timeout is raised before first use.
 * Communication and timeout faults from the channel reach the caller.
 */
using System;
using System.ServiceModel;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.ScanControl
{
    internal class ControlScanStoreNetTcpProxy : IControlScanStore
    {
        private readonly IControlScanStore _proxy;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ControlScanStoreNetTcpProxy(string scanStoreAddress, int scanStorePort = 10000)
        {
            var netTcpBinding = ScanStoreServiceHost.CreateBinding();
            var addressString = string.Format(@"net.tcp://{0}:{1}/{2}",
                        scanStoreAddress, scanStorePort,
                        @"ControlScanStore");
            var address = new EndpointAddress(addressString);
            // The timeout cast below needs the object returned by Serialized to still implement
            // IClientChannel; otherwise it throws InvalidCastException.
            _proxy = NetTcpChannels.Serialized(ChannelFactory<IControlScanStore>.CreateChannel(netTcpBinding,
                                                                                        address));
            // the longest timeout a socket takes: Mono hands it to TcpClient.SendTimeout in milliseconds
            ((IClientChannel) _proxy).OperationTimeout = TimeSpan.FromMilliseconds(int.MaxValue);
        }

        #region IControlScanStore

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool InsertOrUpdate(Setup setup, ActivityGroup activityGroup, bool createSetupThumbnail)
        {
            return _proxy.InsertOrUpdate(setup, activityGroup, createSetupThumbnail);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasSufficientDiskSpace(Guid projectId, Activity[] activities)
        {
            return _proxy.HasSufficientDiskSpace(projectId, activities);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ProjectInfo GetProjectInfo(Guid projectId)
        {
            return _proxy.GetProjectInfo(projectId);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string PrepareTaskResult(Result result, params BinaryType[] binaryType)
        {
            return _proxy.PrepareTaskResult(result, binaryType);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void WriteBinaryData(BinaryData blob)
        {
            _proxy.WriteBinaryData(blob);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FinalizeResult(Result result)
        {
            _proxy.FinalizeResult(result);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetUri()
        {
            // The remote store answers GetUri; unlike the binary and combination proxies, the
            // result is not built from the local address.
            return _proxy.GetUri();
        }

        #endregion
    }
}
