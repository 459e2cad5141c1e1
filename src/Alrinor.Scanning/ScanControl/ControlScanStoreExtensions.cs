/*
 * Returns the connection details of a combination proxy, and null for any other IControlScanStore,
 * including a container that holds such proxies.
 */
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.ScanControl
{
    internal static class ControlScanStoreExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ScanStoreConnection GetScanStoreConnection(this IControlScanStore controlScanStore)
        {
            var proxy = controlScanStore as ControlScanStoreNetTcpBinaryTcpCombinationProxy;
            if (proxy != null)
            {
                return proxy.ScanStoreConnection;
            }
            return null;
        }
    }
}
