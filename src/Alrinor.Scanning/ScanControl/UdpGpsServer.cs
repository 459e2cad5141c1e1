/*
 * Receives GPS position messages as UDP datagrams on port 51779 and passes each one, trimmed, to
 * subscribers as a TcpGpsMessage. The wifi manager drives the lifecycle: the EnabledAndConnected
 * state activates the server, and any other state deactivates it if it is active. Activate starts
 * a task that binds the UdpClient and posts an asynchronous receive. DataReceived handles each
 * datagram and posts the next receive, forming a chain of callbacks. Deactivate clears the flag,
 * waits for the start task, then closes and clears _udpClient, which the start task, the callbacks
 * and Deactivate all share.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.ScanControl
{
  using Alrinor.Scanning.Control;
  using Alrinor.Scanning.P20;

  public class UdpGpsServer : IGpsServer, IDisposable
  {
    #region Static
    private static readonly TraceSource tracer = new TraceSource("GpsServer");
    #endregion

    #region Fields

    private Task _listeningTask;
    private IWifiManager _wifiManager;

    private readonly int _listenPort;
    private UdpClient _udpClient;
    private GpsMessageReceivedEventHandler _receivedMessageEvent;
    private bool _isActivated;

    private readonly IPAddress _ipAddress = IPAddress.Any;
    #endregion

    #region Constructor
    [MethodImpl(MethodImplOptions.NoInlining)]
    public UdpGpsServer(IWifiManager wifiManager)
    {
      _wifiManager = wifiManager;
      _listenPort = 51779;

      // Other states call Deactivate only when IsActivated is true, because Deactivate waits on
      // _listeningTask, which exists only after Activate has run.
      _wifiManager.WifiConnectionStateChanged += (d) =>
      {
        if (d.State == WifiConnectionState.EnabledAndConnected)
        {
          Activate();
        }
        else
        {
          if (IsActivated)
          {
            Deactivate();
          }
        }
      };
    }

    #endregion

    #region IDisposable
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
      if (IsActivated)
      {
        Deactivate();
      }
    }
    #endregion

    #region IGpsServer Members
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Activate()
    {
      tracer.TraceInformation("Starting Udp/Gps server with IP: {0}, Port: {1}", _ipAddress, _listenPort);

      IsActivated = true;
      // Activate returns at once; an exception thrown by StartListening stays in the task and
      // reaches Deactivate's Wait as an AggregateException.
      _listeningTask = Task.Factory.StartNew(StartListening);
    }

    [System.Runtime.CompilerServices.MethodImpl(
      System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void StartListening()
    {
      // Binding twice is refused; Deactivate clears _udpClient so that a later Activate can bind
      // the port again.
      if (_udpClient != null)
      {
        throw new InvalidOperationException();
      }

      UdpClient client = new UdpClient(new IPEndPoint(IPAddress.Any, _listenPort));
      client.EnableBroadcast = true;
      _udpClient = client;

      _udpClient.BeginReceive(DataReceived, null);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void DataReceived(IAsyncResult result)
    {
      // Close in Deactivate completes the pending receive, and this check makes that final
      // callback return without calling EndReceive on a cleared client.
      if (_udpClient == null) return;

      // The two flags split the loop into a receive-and-dispatch phase and a re-arm phase. A
      // failure in the first phase is logged and, while still activated, the loop moves on to
      // re-arming without retrying the message. A failure while re-arming, or any failure after
      // deactivation, ends the chain.
      bool received = false;
      bool rearming = false;
      while (true)
      {
        try
        {
          if (!received)
          {
            received = true;
            IPEndPoint endPoint = new IPEndPoint(IPAddress.None, 0);
            byte[] recv = _udpClient.EndReceive(result, ref endPoint);
            string message = Encoding.Default.GetString(recv);

            message = message.Trim();

            tracer.TraceEvent(TraceEventType.Information, 0, "Received UDP Gps position from {0}", endPoint);
            tracer.TraceEvent(TraceEventType.Information, 0, "Message: {0}", message);

            // Subscribers run on the I/O callback thread, and the next receive is not posted until
            // they return.
            if (_receivedMessageEvent != null)
            {
              _receivedMessageEvent(new TcpGpsMessage(message, GpsPositionSource.UDP));
            }
          }

          rearming = true;
          // The 100 ms pause before posting the next receive caps dispatch at about ten messages
          // per second; datagrams arriving meanwhile wait in the socket buffer.
          Thread.Sleep(100);
          _udpClient.BeginReceive(DataReceived, null);
        }
        catch (Exception ex)
        {
          tracer.TraceEvent(TraceEventType.Error, 0, "Udp/Gps receive failed: {0}", ex);
          if (rearming || !IsActivated)
          {
            break;
          }
          continue;
        }
        break;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Deactivate()
    {
      // Clearing the flag first makes any failing callback leave its loop instead of trying again.
      IsActivated = false;
      try
      {
        // Only the start task is awaited; it finishes once the first BeginReceive is posted, so
        // receive callbacks in flight are not waited for.
        _listeningTask.Wait();
      }
      catch (AggregateException)
        // swallow wait exceptions - task is cancelled already
      { }

      _listeningTask.Dispose();

      // The field is cleared before Close, so the callback that Close triggers sees null and stops
      // the chain.
      UdpClient client = _udpClient;
      _udpClient = null;
      if (client != null)
      {
        client.Close();
      }

      tracer.TraceInformation("Udp/Gps server stopped");
    }

    #region Properties and Events

    public event GpsMessageReceivedEventHandler ReceivedMessageEvent
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      add
      {
        // Lock-free add: combine the handler with a snapshot and publish it with CompareExchange,
        // retrying when another thread changed the field in between.
        GpsMessageReceivedEventHandler receivedMessageEvent = _receivedMessageEvent;
        GpsMessageReceivedEventHandler previous;
        do
        {
          previous = receivedMessageEvent;
          GpsMessageReceivedEventHandler combined = (GpsMessageReceivedEventHandler)Delegate.Combine(previous, value);
          receivedMessageEvent =
            System.Threading.Interlocked.CompareExchange<GpsMessageReceivedEventHandler>(
              ref _receivedMessageEvent, combined, previous);
        }
        while ((object)receivedMessageEvent != (object)previous);
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      remove
      {
        // Same retry pattern as add, using Delegate.Remove; removing a handler that is not
        // subscribed leaves the list unchanged.
        GpsMessageReceivedEventHandler receivedMessageEvent = _receivedMessageEvent;
        GpsMessageReceivedEventHandler previous;
        do
        {
          previous = receivedMessageEvent;
          GpsMessageReceivedEventHandler remaining = (GpsMessageReceivedEventHandler)Delegate.Remove(previous, value);
          receivedMessageEvent =
            System.Threading.Interlocked.CompareExchange<GpsMessageReceivedEventHandler>(
              ref _receivedMessageEvent, remaining, previous);
        }
        while ((object)receivedMessageEvent != (object)previous);
      }
    }

    public bool IsActivated
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _isActivated;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      private set
      {
        _isActivated = value;
      }
    }

    #endregion
    #endregion
  }
}
