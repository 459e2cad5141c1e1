/*
 * Receives text messages over TCP and raises them as GPS messages, started and stopped by Wi-Fi
 * connection state changes. Activate builds a task chain that starts the listener, then accepts
 * one client, then loops reading messages while IsActivated is true. Each message gets an ASCII
 * acknowledgement and is raised as a TcpGpsMessage through ReceivedMessageEvent. A zero-byte read
 * closes the current client and blocks until the next one connects. Deactivate and Dispose clear
 * the flag and close client and listener through Exit, while the background loop shares
 * m_TcpClient, m_nStream and the flag with callers.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.P20
{
    public class TcpGpsServer : IGpsServer, IDisposable
    {
        private static readonly TraceSource s_Log = new TraceSource("GpsServer");

        private readonly IPAddress m_IpAddress = IPAddress.Parse("192.168.173.1");
        private readonly int m_Port = 8888;

        private TcpListener m_TcpListener;
        private TcpClient m_TcpClient;
        private NetworkStream m_nStream;
        private IWifiManager m_WifiManager;

        private Task m_ServerTask;

        /// <summary>
        /// Backing store for ReceivedMessageEvent; handlers are invoked on the background
        /// message-loop task, not on the thread that called Activate.
        /// </summary>
        private event GpsMessageReceivedEventHandler m_GpsMessageEvent;

        /// <summary>
        /// Written by Activate, Deactivate, Dispose and the fault continuation, and read as the
        /// message loop's condition on the background task.
        /// </summary>
        private bool m_bActive;

        public bool IsActivated
        {
            get { return m_bActive; }
            private set { m_bActive = value; }
        }

        public TcpGpsServer(IWifiManager wifiManager)
        {
            m_WifiManager = wifiManager;
            // wifiManager must not be null, or the constructor throws when subscribing.
            m_WifiManager.WifiConnectionStateChanged += WifiManager_WifiConnectionStateChanged;
        }

        private void WifiManager_WifiConnectionStateChanged(WifiConnectionMessage message)
        {
            // Any state other than EnabledAndConnected stops the server, but only if it is
            // currently active.
            if (message.State == WifiConnectionState.EnabledAndConnected)
                Activate();
            else
            {
                if(IsActivated)
                    Deactivate();
            }
        }

        /// <summary>
        /// The null checks let this run before Activate has created the task, client or listener.
        /// </summary>
        private void Exit()
        {
            if (m_ServerTask != null)
                m_ServerTask.Dispose();

            if (m_TcpClient != null)
                m_TcpClient.Close();

            if (m_TcpListener != null)
                m_TcpListener.Stop();

            s_Log.TraceInformation(" >> exit");
        }

        private void OnMessageAvailable()
        {
            s_Log.TraceInformation(" >> Waiting for client message ...");
            int iMessageCount = 0;
            while (IsActivated)
            {
                iMessageCount++;
                // The stream is fetched again each iteration so that after Accept replaces the
                // client, reads use the new connection.
                m_nStream = m_TcpClient.GetStream();
                s_Log.TraceInformation(" >> Getting network stream ...");

                string sClientMessage = getStreamMessage();
                // Null means the peer closed its side; the server closes it, blocks for a new
                // client, and re-checks IsActivated.
                if (sClientMessage == null)
                {
                    m_TcpClient.Close();
                    Accept();
                    continue;
                }
                s_Log.TraceInformation(" >> Parsing message ...");
                s_Log.TraceInformation(" >> Data from client {0} ", sClientMessage);

                // The acknowledgement is written before subscribers are notified.
                Send("Message recieved.");

                if (m_GpsMessageEvent != null)
                    m_GpsMessageEvent(new TcpGpsMessage(sClientMessage, GpsPositionSource.TCPServer));
            }
        }

        private string getStreamMessage()
        {
            Byte[] byteMessage = new Byte[10025];
            // Reads at most the smaller of the buffer size and the client's receive buffer size,
            // blocking until data or close.
            int iBytesRead = m_nStream.Read(byteMessage, 0, Math.Min(byteMessage.Length, m_TcpClient.ReceiveBufferSize));
            if (iBytesRead == 0)
                return null; // the client has closed its connection
            var sFormattedClientMessage = Encoding.ASCII.GetString(byteMessage, 0, iBytesRead);

            // Strips NUL characters from both ends of the decoded text.
            return sFormattedClientMessage.Trim('\0'); //TrimMessage
        }

        private void Send(string sMessge)
        {
            // Encoding.ASCII replaces characters outside ASCII with '?'.
            Byte[] byteSend = Encoding.ASCII.GetBytes(sMessge);
            m_nStream.Write(byteSend, 0, byteSend.Length);
            m_nStream.Flush();
        }

        private void Accept()
        {
            // Blocks until a client connects and replaces the current client.
            m_TcpClient = m_TcpListener.AcceptTcpClient();
            s_Log.TraceInformation(" >> Accepted connection from client");
        }

        private void StartSocket()
        {
            // A new listener is created on every activation.
            m_TcpListener = new TcpListener(m_IpAddress, m_Port);
            m_TcpClient = null;
            m_TcpListener.Start();
            s_Log.TraceInformation(" >> Server socket active");
        }

        #region IGpsServer impl.

        public void Activate()
        {
            s_Log.TraceInformation("Starting Tcp/Gps server with IP: {0}", m_IpAddress);
            IsActivated = true;
            m_ServerTask = new Task(StartSocket);

            // Accept runs only if StartSocket completed without fault.
            var continuationTask = m_ServerTask.ContinueWith(acceptClientTask => Accept(), TaskContinuationOptions.OnlyOnRanToCompletion);
            // If starting the listener faults, the server marks itself inactive and logs the inner
            // exception.
            m_ServerTask.ContinueWith(antecedent =>
                                          {
                                              if (antecedent.Exception != null)
                                              {
                                                  IsActivated = false;
                                                  s_Log.TraceInformation("Task aborded because of {0}",
                                                                         antecedent.Exception.InnerException);
                                              }
                                          }, TaskContinuationOptions.OnlyOnFaulted);

            try
            {
                // The message loop starts only after Accept completes successfully.
                continuationTask.ContinueWith(messageTask => OnMessageAvailable(), TaskContinuationOptions.OnlyOnRanToCompletion);
                // Exceptions thrown inside the tasks do not reach this catch; they surface through
                // the continuations.
                m_ServerTask.Start();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                s_Log.TraceEvent(TraceEventType.Error, 0, e.ToString());
                Exit();
            }
        }

        public void Deactivate()
        {
            IsActivated = false;
            Exit();
        }

        public event GpsMessageReceivedEventHandler ReceivedMessageEvent
        {
            add { m_GpsMessageEvent += value; }
            remove { m_GpsMessageEvent -= value; }
        }

        #endregion

        /// <summary>
        /// Same teardown as Deactivate.
        /// </summary>
        public void Dispose()
        {
            IsActivated = false;
            Exit();
        }
    }

    /// <summary>
    /// Event payload carrying the raw client string and its position source, set once in the
    /// constructor.
    /// </summary>
    public class TcpGpsMessage : EventArgs, IGpsMessage
    {
        private string m_sMessage;
        private GpsPositionSource m_PositionSource;

        public TcpGpsMessage(string message, GpsPositionSource source)
        {
            Message = message;
            Source = source;
        }

        #region IGpsMessage impl.

        public string Message
        {
            get { return m_sMessage; }
            private set { m_sMessage = value; }
        }

        public GpsPositionSource Source
        {
            get { return m_PositionSource; }
            private set { m_PositionSource = value; }
        }

        #endregion
    }
}
