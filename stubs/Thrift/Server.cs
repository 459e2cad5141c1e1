// Stand-in for the legacy synchronous Apache Thrift C# runtime (not served by any registry):
// a server that handles each connection on a thread of its own, with the binary protocol.
using System;
using System.Threading;
using Thrift.Protocol;
using Thrift.Transport;

namespace Thrift.Server
{
    public abstract class TServer
    {
        protected readonly TProcessor processor;
        protected readonly TServerTransport serverTransport;

        protected TServer(TProcessor processor, TServerTransport serverTransport)
        {
            this.processor = processor;
            this.serverTransport = serverTransport;
        }

        /// <summary>Accepts and serves connections until Stop.</summary>
        public abstract void Serve();
        public abstract void Stop();
    }

    public class TThreadPoolServer : TServer
    {
        private volatile bool stopped;

        public TThreadPoolServer(TProcessor processor, TServerTransport serverTransport) : base(processor, serverTransport) { }

        public override void Serve()
        {
            serverTransport.Listen();
            while (!stopped)
            {
                TTransport client;
                try
                {
                    client = serverTransport.Accept();
                }
                catch (TTransportException)
                {
                    if (stopped) break;
                    throw;
                }
                // a connection is served for as long as its client stays: on its own thread, not on a pool thread
                new Thread(() => ServeClient(client)) { IsBackground = true, Name = "ThriftClient" }.Start();
            }
        }

        private void ServeClient(TTransport client)
        {
            try
            {
                var protocol = new TBinaryProtocol(client);
                while (!stopped && processor.Process(protocol, protocol)) { }
            }
            catch (TTransportException)
            {
                // The client closed the connection.
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Thrift connection ended: " + e);
            }
            finally
            {
                client.Close();
            }
        }

        public override void Stop()
        {
            stopped = true;
            serverTransport.Close();
        }
    }
}
