using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.BackendAdapter;
using Thrift.Server;
using Thrift.Protocol;
using Thrift.Transport;
using Thrift.Rpc;

namespace Thrift.Rpc
{
    /// <summary>
    /// Provide an RPC interface for thrift services in this assembly
    /// 
    /// Intended usage...
    /// 
    /// ThriftServerRPC srpc = new ThriftServerRPC(measurementControl, storeControl, systemControl);
    /// srpc.StartServer();
    /// 
    /// </summary>
    public class ThriftServerRPC : IDisposable
    {
        //Tracer
        private static readonly TraceSource _logger = new TraceSource("ThriftServerRPC");
        TServer _server;
        private readonly SessionRepository _repository;

        /// <summary>
        /// Constructor for ThriftServer.  We pass in the control interfaces used in SessionRepository...and to create the backing control objects.
        /// </summary>
        /// <param name="measurementControl">instance in Backend</param>
        /// <param name="storeControl">instance in Backend</param>
        /// <param name="systemControl">instance in Backend</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ThriftServerRPC(Alrinor.Scanning.BackendAdapter.IMeasurementControl measurementControl, Alrinor.Scanning.BackendAdapter.IStoreControl storeControl, Alrinor.Scanning.BackendAdapter.ISystemControl systemControl )
        {
            _repository = new SessionRepository(_logger, systemControl, storeControl, measurementControl);
        }

        /// <summary>
        /// StartServer starts the thrift server with multiple implementations.
        /// </summary>
        /// <param name="port">port of the server, 19090 by default.</param>
        /// <returns>Net "ready to serve" state for thrift server</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean StartServer(Int32 port = 19090)
        {
            _logger.TraceInformation("Start thrift server at port {0}...", port);
            try
            {
                TMultiplexedProcessor mp = new TMultiplexedProcessor();
                mp.RegisterProcessor("SessionService", new SessionService.Processor(new SessionServiceHandler(_repository, _logger)));
                mp.RegisterProcessor("EventService", new EventService.Processor(new EventServiceHandler(_repository, _logger)));
                mp.RegisterProcessor("MeasurementControlService", new MeasurementControlService.Processor(new MeasurementControlHandler(_repository, _logger)));
                mp.RegisterProcessor("StoreControlService", new StoreControlService.Processor(new StoreControlHandler(_repository, _logger)));
                mp.RegisterProcessor("EnumeratorService", new EnumeratorService.Processor(new EnumeratorServiceHandler(_repository, _logger)));
                mp.RegisterProcessor("StreamService", new StreamService.Processor(new StreamServiceHandler(_repository, _logger)));
                mp.RegisterProcessor("TransactionService", new TransactionService.Processor(new TransactionServiceHandler(_repository, _logger)));
                mp.RegisterProcessor("SystemControlService", new SystemControlService.Processor(new SystemControlHandler(_repository, _logger)));

                TProcessor processor = mp;
                TServerTransport serverTransport = new TServerSocket(port);
                serverTransport.Listen();
                _server = new TThreadPoolServer(processor, serverTransport);

                Task.Factory.StartNew(() =>
                                     {
                                         try
                                         {
                                             // Run should never return unless the server is shut down.
                                             _logger.TraceInformation("Thrift server listening on port {0}", port);
                                             _server.Serve();
                                         }
                                         catch (Exception ex)
                                         {
                                             _logger.TraceEvent(TraceEventType.Error, 0, "Thrift server thread exception {0}", ex.Message);
                                         }
                                     }, TaskCreationOptions.LongRunning);

                return true;
            }
            catch (Exception e)
            {
                _logger.TraceEvent(TraceEventType.Error, 0, "Start thrift server exception {0}", e.Message);
            }
            
            return false;

        }

        /// <summary>
        /// Stop the Server
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopServer()
        {
            _logger.TraceInformation("Stop thrift server...");
            if (_server != null)
            {
                _server.Stop();
            }
        }

        #region IDisposable

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            StopServer();
            _server = null;
        }

        #endregion
    }
}
