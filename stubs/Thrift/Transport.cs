// Stand-in for the legacy synchronous Apache Thrift C# runtime (not served by any registry):
// plain TCP transports, client (TSocket) and listening (TServerSocket) sides.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Thrift.Transport
{
    public class TTransportException : TException
    {
        /// <summary>
        /// The library's TTransportException also carries an exception type such as NotOpen or
        /// AlreadyOpen; this stub keeps only the message.
        /// </summary>
        public TTransportException(string message) : base(message) { }
    }

    public abstract class TTransport : IDisposable
    {
        public abstract bool IsOpen { get; }
        public abstract void Open();
        public abstract void Close();
        public abstract int Read(byte[] buf, int off, int len);
        public abstract void Write(byte[] buf, int off, int len);
        public abstract void Flush();

        /// <summary>Reads exactly len bytes; the peer closing first is a TTransportException.</summary>
        public int ReadAll(byte[] buf, int off, int len)
        {
            int got = 0;
            while (got < len)
            {
                int n = Read(buf, off + got, len - got);
                if (n <= 0) throw new TTransportException("connection closed after " + got + " of " + len + " bytes");
                got += n;
            }
            return got;
        }

        public void Dispose() { Close(); }
    }

    /// <summary>A TCP connection; writes are buffered until Flush.</summary>
    public class TSocket : TTransport
    {
        private readonly string host;
        private readonly int port;
        private TcpClient client;
        private NetworkStream input;
        private BufferedStream output;

        public TSocket(string host, int port) { this.host = host; this.port = port; }

        public TSocket(TcpClient client) { Attach(client); }

        private void Attach(TcpClient tcp)
        {
            client = tcp;
            input = tcp.GetStream();
            output = new BufferedStream(input);
        }

        public override bool IsOpen { get { return client != null && client.Connected; } }

        public override void Open()
        {
            // Only the already-open case is checked here before connecting. The library's
            // TSocket.Open also throws a TTransportException for an empty host or a port of zero
            // or less.
            if (IsOpen) throw new TTransportException("socket already open");
            try
            {
                var tcp = new TcpClient();
                tcp.NoDelay = true;
                tcp.Connect(host, port);
                Attach(tcp);
            }
            catch (SocketException e)
            {
                throw new TTransportException("cannot connect to " + host + ":" + port + ": " + e.Message);
            }
        }

        public override void Close()
        {
            if (client != null) client.Close();
            client = null;
        }

        public override int Read(byte[] buf, int off, int len)
        {
            if (client == null) throw new TTransportException("socket not open");
            return input.Read(buf, off, len);
        }

        public override void Write(byte[] buf, int off, int len)
        {
            if (client == null) throw new TTransportException("socket not open");
            output.Write(buf, off, len);
        }

        public override void Flush()
        {
            if (client == null) throw new TTransportException("socket not open");
            output.Flush();
        }
    }

    public abstract class TServerTransport
    {
        public abstract void Listen();
        public abstract TTransport Accept();
        public abstract void Close();
    }

    /// <summary>Listens for TCP connections on a port of every interface.</summary>
    public class TServerSocket : TServerTransport
    {
        private readonly TcpListener listener;

        public TServerSocket(int port) { listener = new TcpListener(IPAddress.Any, port); }

        public override void Listen() { listener.Start(); }

        public override TTransport Accept()
        {
            try
            {
                TcpClient tcp = listener.AcceptTcpClient();
                tcp.NoDelay = true;
                return new TSocket(tcp);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                throw new TTransportException("accept failed: " + e.Message);
            }
        }

        public override void Close() { listener.Stop(); }
    }
}
