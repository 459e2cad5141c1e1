/*
 * Answers UDP discovery requests with a fixed, pre-serialized SystemInfo. Start serializes the
 * info once with DataContractSerializer, binds a broadcast-enabled UdpClient on every interface at
 * the given port, and begins an asynchronous receive. HandleReceive replies to each sender with
 * those same bytes and then re-arms the receive. Stop clears listener_ before closing the socket,
 * and the callback reads that null as a shutdown rather than as an error.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning
{
   public class UDPDiscoveryServer:IDisposable
   {
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Start(int listenerPort, SystemInfo info)
      {
         listenerPort_ = listenerPort;
         DataContractSerializer serializer = new DataContractSerializer(typeof(SystemInfo));
         MemoryStream stream = new MemoryStream();
         serializer.WriteObject(stream, info);
         serializedInfo_ = stream.ToArray();
         // A second Start while listening throws; after Stop, listener_ is null and Start may be
         // called again.
         if (listener_ != null)
         {
            throw new InvalidOperationException();
         }
         listener_ = new UdpClient(new IPEndPoint(IPAddress.Any, listenerPort)) {EnableBroadcast = true};
         listener_.BeginReceive(HandleReceive, null);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void HandleReceive(IAsyncResult asyncResult)
      {
         if (listener_ == null)
         {
            return;
         }
         // done ensures the completed receive is ended and answered once; on a later failure the
         // loop retries only the sleep and re-arm.
         bool done = false;
         while (true)
         {
            try
            {
               if (!done)
               {
                  done = true;
                  // The placeholder is overwritten by EndReceive with the sender's address, which
                  // is where the reply goes.
                  IPEndPoint remote = new IPEndPoint(IPAddress.None, 0);
                  byte[] request = listener_.EndReceive(asyncResult, ref remote);
                  String requestString = Encoding.Default.GetString(request);
                  _tracer.TraceEvent(TraceEventType.Information, 0, "Received UDP Discovery request from {0}", remote);
                  // The request text does not gate the reply: anything not starting with "hello"
                  // is logged, yet still answered.
                  if (!requestString.StartsWith("hello"))
                  {
                     _tracer.TraceEvent(TraceEventType.Information, 0, "Received: '{0}'", requestString);
                  }
                  listener_.Send(serializedInfo_, serializedInfo_.Length, remote);
               }
               // Pausing 100 ms before re-arming caps replies at roughly ten per second.
               System.Threading.Thread.Sleep(100);
               listener_.BeginReceive(HandleReceive, null);
            }
            catch(Exception ex)
            {
               // Closing the socket in Stop makes EndReceive or BeginReceive throw, and the null
               // listener_ ends the loop quietly.
               if (listener_ == null)
               {
                  break;
               }
               _tracer.TraceEvent(TraceEventType.Warning, 0, "UDP Discovery error: {0}", ex);
               continue;
            }
            break;
         }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Stop()
      {
         // The field is cleared before Close so the callback triggered by closing already sees
         // null.
         UdpClient previousListener = listener_;
         listener_ = null;
         if (previousListener != null)
         {
            previousListener.Close();
         }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Dispose()
      {
         Stop();
      }

      private UdpClient listener_;
      private byte[] serializedInfo_;
      private int listenerPort_;
      private readonly TraceSource _tracer = new TraceSource("UDPDISCVR");
   }
}
