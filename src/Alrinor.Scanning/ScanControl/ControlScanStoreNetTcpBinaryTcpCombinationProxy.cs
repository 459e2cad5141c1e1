/*
 * Joins two connections to one scan store. Setup, disk space, project and prepare calls go through
 * the net.tcp service proxy, while binary line data goes over the raw binary TCP proxy.
 * FinalizeResult links the two: it first waits for the binary channel's acknowledgement and only
 * then finalizes over net.tcp. WriteBinaryData adds one retry on the same connection, then one
 * reconnect that replaces the binary proxy.
 */
using System;
using System.Diagnostics;
using System.IO;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.ScanControl
{
    internal class ControlScanStoreNetTcpBinaryTcpCombinationProxy : IControlScanStore
    {
        /// <summary>
        /// Not readonly, because WriteBinaryData swaps in a new proxy after a reconnect.
        /// </summary>
        private ControlScanStoreBinaryTcpProxy _binaryProxy;
        private readonly ControlScanStoreNetTcpProxy _netTcpProxy;
        private readonly TraceSource _trace = new TraceSource("SCANCTRL");

        public ScanStoreConnection ScanStoreConnection { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private set; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ControlScanStoreNetTcpBinaryTcpCombinationProxy(string scanStoreAddress)
        {
            ScanStoreConnection = new ScanStoreConnection(scanStoreAddress);
            // Uses port 10001 for binary data and port 10000 for net.tcp; the ScanStoreConnection
            // overload takes both ports from the connection instead. Both constructors open the
            // binary socket immediately, so they throw if the store is unreachable.
            _binaryProxy = new ControlScanStoreBinaryTcpProxy(scanStoreAddress, 10001);
            _netTcpProxy = new ControlScanStoreNetTcpProxy(scanStoreAddress, 10000);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ControlScanStoreNetTcpBinaryTcpCombinationProxy(ScanStoreConnection scanStoreConnection)
        {
            ScanStoreConnection = scanStoreConnection;
            _binaryProxy = new ControlScanStoreBinaryTcpProxy(scanStoreConnection.Address, scanStoreConnection.BinaryRpcPort);
            _netTcpProxy = new ControlScanStoreNetTcpProxy(scanStoreConnection.Address, scanStoreConnection.NetTcpPort);
        }

        #region IControlScanStore

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool InsertOrUpdate(Setup setup, ActivityGroup activityGroup, bool createSetupThumbnail)
        {
            return _netTcpProxy.InsertOrUpdate(setup, activityGroup, createSetupThumbnail);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasSufficientDiskSpace(Guid projectId, Activity[] activities)
        {
            return _netTcpProxy.HasSufficientDiskSpace(projectId, activities);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ProjectInfo GetProjectInfo(Guid projectId)
        {
            return _netTcpProxy.GetProjectInfo(projectId);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string PrepareTaskResult(Result result, params BinaryType[] binaryType)
        {
            // The binary proxy never gets a prepare frame here; only the net.tcp service prepares
            // the result.
            return _netTcpProxy.PrepareTaskResult(result, binaryType);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void WriteBinaryData(BinaryData blob)
        {
            try
            {
                _binaryProxy.WriteBinaryData(blob);
            }
            catch (IOException)
            {
                // The trace shows how far the stream got before the failure, for example
                // 65536/200000 bytes.
                _trace.TraceEvent(TraceEventType.Warning, 0,
                    "WriteBinaryData: unable to write line {0} {1}/{2} - retry...", blob.LineNumber,
                    blob.Data.Position, blob.Data.Length);

                // Rewinds so the retry sends the whole line again from its first byte.
                blob.Data.Position = 0;
                try
                {
                    _binaryProxy.WriteBinaryData(blob);
                }
                catch (Exception)
                {
                    _trace.TraceEvent(TraceEventType.Warning, 0,
                        "WriteBinaryData: connection lost - reconnect and retry...");

                    _binaryProxy.Dispose();
                    _binaryProxy = new ControlScanStoreBinaryTcpProxy(ScanStoreConnection.Address, ScanStoreConnection.BinaryRpcPort);
                    _binaryProxy.WriteBinaryData(blob);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FinalizeResult(Result result)
        {
            // Passing null makes the binary proxy block until the store acknowledges, so the
            // net.tcp finalize below runs only after that acknowledgement. The real result goes
            // only to the service.
            _binaryProxy.FinalizeResult(null);
            _netTcpProxy.FinalizeResult(result);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetUri()
        {
            return new[] { ScanStoreConnection.Address };
        }

        #endregion
    }
}
