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

        private readonly ServiceHost _scanStoreHost;
        private readonly ServiceHost _controlScanStoreHost;
        private bool _disposed;

        public ScanStoreServiceHost(IScanStore scanStore, IControlScanStore controlScanStore)
            : this(scanStore, DefaultPort, controlScanStore)
        {
        }

        public ScanStoreServiceHost(IScanStore scanStore, int port, IControlScanStore controlScanStore)
        {
            _scanStoreHost = Open(scanStore, typeof(IScanStore), port, ScanStorePath);
            if (controlScanStore != null)
            {
                _controlScanStoreHost = Open(controlScanStore, typeof(IControlScanStore), port, ControlScanStorePath);
            }
        }

        internal static NetTcpBinding CreateBinding()
        {
            var binding = new NetTcpBinding
            {
                TransferMode = TransferMode.Streamed,
                MaxReceivedMessageSize = long.MaxValue,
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

        private static ServiceHost Open(object service, Type contract, int port, string path)
        {
            var host = new ServiceHost(service, new Uri(string.Format("net.tcp://localhost:{0}/", port)));
            host.AddServiceEndpoint(contract, CreateBinding(), path);
            host.Open();
            return host;
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            Close(_controlScanStoreHost);
            Close(_scanStoreHost);
        }

        private static void Close(ServiceHost host)
        {
            if (host == null)
            {
                return;
            }
            try
            {
                host.Close();
            }
            catch (CommunicationException)
            {
                host.Abort();
            }
            catch (TimeoutException)
            {
                host.Abort();
            }
        }
    }
}
