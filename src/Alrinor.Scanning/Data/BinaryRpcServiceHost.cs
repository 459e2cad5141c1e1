/*
 * Accepts TCP connections on a port and dispatches framed binary requests to registered services,
 * with one background thread per connection. Start opens the listener and the accept thread.
 * Services can be added at any time, because each lookup locks the service list. Serve reads each
 * frame header, picks the service by index and hands it the shared reader and writer. A false
 * return ends the connection. Dispose raises the stop flag, stops the listener so that the accept
 * loop ends, and closes every tracked client.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Raw TCP host for <see cref="IBinaryRpcService"/>s (port 10001 on the scanner). Each frame starts with
    /// the sync word (u64), the service index (i16, order of <see cref="AddService"/>) and the command (i16),
    /// all little-endian; the service reads the rest of the frame. A bad sync word or an unknown
    /// service or command closes the connection.
    /// </summary>
    public class BinaryRpcServiceHost : IDisposable
    {
        private static readonly TraceSource Trace = new TraceSource("ScanStore");

        /// <summary>
        /// Services are looked up by position, so a service's index is the order in which it was
        /// added. Client threads read this list under its lock.
        /// </summary>
        private readonly List<object> _services = new List<object>();
        /// <summary>
        /// Open connections are tracked so that Dispose can close them. Serve removes its own
        /// client when it ends.
        /// </summary>
        private readonly List<TcpClient> _clients = new List<TcpClient>();
        private TcpListener _listener;
        private Thread _acceptThread;
        /// <summary>
        /// Written by Dispose and read by the accept thread and every client thread, so it is
        /// volatile.
        /// </summary>
        private volatile bool _stopped;

        public void Start(int port)
        {
            _listener = new TcpListener(IPAddress.Any, port);
            _listener.Start();
            // Background threads do not keep the process alive after the foreground threads end.
            _acceptThread = new Thread(this.AcceptLoop) { IsBackground = true, Name = "BinaryRpc:" + port };
            _acceptThread.Start();
        }

        /// <summary>Adds a service; services that are no <see cref="IBinaryRpcService"/> keep their index but answer nothing.</summary>
        public void AddService(object service)
        {
            lock (_services)
            {
                _services.Add(service);
            }
        }

        private void AcceptLoop()
        {
            while (!_stopped)
            {
                TcpClient client;
                try
                {
                    // Blocks until a client connects. Stopping the listener in Dispose makes this
                    // call throw, which ends the loop.
                    client = _listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    break;
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
                lock (_clients)
                {
                    // The client is tracked before its thread starts, so Dispose can close it even
                    // if serving has not begun.
                    _clients.Add(client);
                }
                new Thread(() => this.Serve(client)) { IsBackground = true, Name = "BinaryRpcClient" }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                // Reads go through a BufferedStream that may read ahead past the current frame, so
                // a service must read only through the given reader and never from the raw stream.
                // Writes go to the network stream directly.
                using (NetworkStream stream = client.GetStream())
                using (var reader = new BinaryReader(new BufferedStream(stream)))
                using (var writer = new BinaryWriter(stream))
                {
                    while (!_stopped)
                    {
                        ulong sync;
                        try
                        {
                            // An end of stream here, between frames, is the client's normal close.
                            sync = reader.ReadUInt64();
                        }
                        catch (EndOfStreamException)
                        {
                            break;
                        }
                        if (sync != ControlScanStoreService.SyncSequence)
                        {
                            Trace.TraceEvent(TraceEventType.Warning, 0, "BinaryRpc: synch sequence mismatch, closing connection");
                            break;
                        }
                        // If the stream ends partway through the header, the EndOfStreamException
                        // is an IOException, so it is caught below and logged as a closed
                        // connection.
                        short serviceIndex = reader.ReadInt16();
                        short command = reader.ReadInt16();
                        IBinaryRpcService service = null;
                        lock (_services)
                        {
                            // A negative or too-large index leaves the service null, and so does a
                            // registered object that does not implement IBinaryRpcService.
                            if (serviceIndex >= 0 && serviceIndex < _services.Count)
                            {
                                service = _services[serviceIndex] as IBinaryRpcService;
                            }
                        }
                        // Execute returns false for a command the service does not handle. Any
                        // failed dispatch closes the connection, because the length of the rest of
                        // the frame is unknown.
                        if (service == null || !service.Execute(command, reader, writer))
                        {
                            Trace.TraceEvent(TraceEventType.Warning, 0, "BinaryRpc: unknown service {0} or command {1}, closing connection",
                                serviceIndex, command);
                            break;
                        }
                    }
                }
            }
            catch (IOException ex)
            {
                Trace.TraceEvent(TraceEventType.Information, 0, "BinaryRpc: connection closed: {0}", ex.Message);
            }
            catch (Exception ex)
            {
                Trace.TraceEvent(TraceEventType.Error, 0, "BinaryRpc: {0}", ex);
            }
            finally
            {
                lock (_clients)
                {
                    _clients.Remove(client);
                }
                // Runs however the loop ended. If Dispose has already cleared the list, the Remove
                // above does nothing.
                client.Close();
            }
        }

        public void Dispose()
        {
            // The flag makes client loops stop after their current frame. Closing the clients
            // below makes any reads that are blocked fail, so each Serve ends through its catch
            // blocks.
            _stopped = true;
            if (_listener != null)
            {
                _listener.Stop();
            }
            // Serve's finally takes the same lock, so its removals wait until the list is cleared.
            lock (_clients)
            {
                foreach (TcpClient client in _clients)
                {
                    client.Close();
                }
                _clients.Clear();
            }
        }
    }
}
