using System;
using System.ServiceModel;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Hosts the scan store services over net.tcp: <c>net.tcp://host:{port}/ScanStore</c> and
    /// <c>net.tcp://host:{port}/ControlScanStore</c> (port 10000 unless given).
    /// </summary>
    public class ScanStoreServiceHost : IDisposable
    {
        public const int DefaultPort = 10000;
        public const string ScanStorePath = "ScanStore";
        public const string ControlScanStorePath = "ControlScanStore";

        private readonly SharedPortServiceHost _scanStoreHost;
        private readonly SharedPortServiceHost _controlScanStoreHost;
        private bool _disposed;

        public ScanStoreServiceHost(IScanStore scanStore, IControlScanStore controlScanStore)
            : this(scanStore, DefaultPort, controlScanStore)
        {
        }

        public ScanStoreServiceHost(IScanStore scanStore, int port, IControlScanStore controlScanStore)
        {
            _scanStoreHost = new SharedPortServiceHost(port, typeof(IScanStore), ScanStorePath, scanStore);
            if (controlScanStore != null)
            {
                _controlScanStoreHost = new SharedPortServiceHost(port, typeof(IControlScanStore), ControlScanStorePath, controlScanStore);
            }
        }

        /// <summary>
        /// The binding of both sides. Buffered: Mono's streamed net.tcp channel connects once and serves one
        /// request a connection, so a proxy's second call failed; a buffered channel keeps a session for all calls.
        /// </summary>
        internal static NetTcpBinding CreateBinding()
        {
            var binding = new NetTcpBinding
            {
                TransferMode = TransferMode.Buffered,
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                SendTimeout = TimeSpan.FromHours(1),
                ReceiveTimeout = TimeSpan.FromHours(1)
            };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxDepth = 256;
            binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            binding.Security.Mode = SecurityMode.None;
            return binding;
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            if (_controlScanStoreHost != null)
            {
                _controlScanStoreHost.Dispose();
            }
            _scanStoreHost.Dispose();
        }
    }
}
