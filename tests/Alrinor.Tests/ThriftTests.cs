/*
 * Runs a Thrift thread-pool server on a fixed local port. A multiplexed processor on that server
 * hosts two in-memory service handlers. One socket is opened, and both generated clients call
 * through TMultiplexedProtocol wrappers over a single binary protocol. The test checks a partial
 * write and read, a struct result, and a handler exception carried back to the caller. It also
 * checks that the connection stays usable after that exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Thrift.Protocol;
using Thrift.Rpc;
using Thrift.Server;
using Thrift.Transport;
using Xunit;

namespace Alrinor.Tests
{
    public class ThriftTests
    {
        /// <summary>
        /// A fixed port: if another process holds it, the server cannot bind and Connect gives up
        /// after five seconds.
        /// </summary>
        private const int Port = 19190;

        // Byte buffers by handle, read from the front; an unknown handle is refused as the remote API does.
        private class MemoryStreams : StreamService.Iface
        {
            private readonly Dictionary<long, List<byte>> streams = new Dictionary<long, List<byte>>();

            /// <summary>
            /// The handle of an unknown stream travels inside the exception, so the client can read
            /// it back.
            /// </summary>
            private List<byte> Find(long instanceHandle)
            {
                List<byte> stream;
                if (!streams.TryGetValue(instanceHandle, out stream))
                    throw new InvalidHandleException { Handle = instanceHandle };
                return stream;
            }

            /// <summary>
            /// Releasing an unknown handle does nothing, because Dictionary.Remove just returns
            /// false.
            /// </summary>
            public void Stream_Release(long sessionHandle, long instanceHandle) { streams.Remove(instanceHandle); }

            /// <summary>
            /// The stream is created on its first write, and only the first size bytes are kept:
            /// {1, 2, 3, 4} with size 3 stores {1, 2, 3}.
            /// </summary>
            public void Stream_Write(long sessionHandle, long instanceHandle, byte[] buffer, int size)
            {
                if (!streams.ContainsKey(instanceHandle)) streams[instanceHandle] = new List<byte>();
                Find(instanceHandle).AddRange(buffer.Take(size));
            }

            /// <summary>
            /// Reading consumes what it returns and may return fewer than size: from {3}, a read of
            /// 2 yields {3}, and an empty stream yields an empty array.
            /// </summary>
            public byte[] Stream_Read(long sessionHandle, long instanceHandle, int size)
            {
                var stream = Find(instanceHandle);
                var chunk = stream.Take(size).ToArray();
                stream.RemoveRange(0, chunk.Length);
                return chunk;
            }
        }

        private class OneEvent : EventService.Iface
        {
            /// <summary>
            /// The session handle passed in is what the test reads back as Sender.
            /// </summary>
            public Event Event_GetNext(long sessionHandle) { return new Event(sessionHandle) { Payload = new byte[] { 9, 8 } }; }
        }

        /// <summary>
        /// Serve starts on a pool task, so the port may not be bound yet. This retries every 20 ms
        /// until the exception filter turns false after five seconds, and then the
        /// TTransportException propagates.
        /// </summary>
        private static TTransport Connect()
        {
            var watch = Stopwatch.StartNew();
            while (true)
            {
                var socket = new TSocket("localhost", Port);
                try
                {
                    socket.Open();
                    return socket;
                }
                catch (TTransportException) when (watch.Elapsed < TimeSpan.FromSeconds(5))
                {
                    Task.Delay(20).Wait();
                }
            }
        }

        [Fact]
        public void GeneratedClientsReachTheirProcessorsThroughOneMultiplexedConnection()
        {
            var processor = new TMultiplexedProcessor();
            processor.RegisterProcessor("StreamService", new StreamService.Processor(new MemoryStreams()));
            processor.RegisterProcessor("EventService", new EventService.Processor(new OneEvent()));
            var server = new TThreadPoolServer(processor, new TServerSocket(Port));
            // Serve blocks its thread until Stop, hence the separate task.
            var serving = Task.Run(() => server.Serve());
            try
            {
                using (var transport = Connect())
                {
                    var protocol = new TBinaryProtocol(transport);
                    // Both clients share one socket; the multiplexed protocol tags each call with
                    // the service name the processor registered it under.
                    var streams = new StreamService.Client(new TMultiplexedProtocol(protocol, "StreamService"));
                    var events = new EventService.Client(new TMultiplexedProtocol(protocol, "EventService"));

                    // Handle 5 now holds {1, 2, 3}; the read takes {1, 2} and leaves {3}.
                    streams.Stream_Write(1, 5, new byte[] { 1, 2, 3, 4 }, 3);
                    Assert.Equal(new byte[] { 1, 2 }, streams.Stream_Read(1, 5, 2));
                    var next = events.Event_GetNext(7);
                    Assert.Equal(7, next.Sender);
                    Assert.Equal(new byte[] { 9, 8 }, next.Payload);

                    // The handler's error struct crosses the wire as the result's exception field and is thrown again.
                    var refused = Assert.Throws<InvalidHandleException>(() => streams.Stream_Read(1, 6, 2));
                    // Handle 6 was never written, so Find throws for it.
                    Assert.Equal(6, refused.Handle);
                    // The last byte is still there, so the refused call neither disturbed handle 5
                    // nor broke the connection.
                    Assert.Equal(new byte[] { 3 }, streams.Stream_Read(1, 5, 2));
                }
            }
            finally
            {
                server.Stop();
                // A bounded wait, so a server that does not stop cannot hang the test run.
                serving.Wait(TimeSpan.FromSeconds(5));
            }
        }
    }
}
