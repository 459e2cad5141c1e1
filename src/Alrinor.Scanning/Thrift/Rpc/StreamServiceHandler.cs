/*
 * Serves remote stream calls by resolving a session handle through the base class, then a stream
 * handle in that session's StreamService registry, and then writing to, reading from, or closing
 * and unregistering that stream. Every public method logs entry and resolves both handles before
 * it touches the stream, so an unknown stream handle always ends in InvalidHandleException
 * carrying that handle.
 */
using System;
using System.Diagnostics;
using System.IO;
using Alrinor.Scanning.BackendAdapter;

namespace Thrift.Rpc
{
    public class StreamServiceHandler : ServiceHandlerBase, StreamService.Iface, StreamService.ISync
    {
        public StreamServiceHandler(SessionRepository sessionRepository, TraceSource tracer)
            : base(sessionRepository, tracer)
        {
        }

        public void Stream_Release(long sessionHandle, long instanceHandle)
        {
            LogEntry();
            var session = GetSession(sessionHandle);
            var toRelease = GetStream(session, instanceHandle);

            // The stream is closed before it leaves the registry, and a false result from
            // Unregister ends in the same exception type GetStream throws.
            toRelease.Close();

            var unregistered = session.StreamService.Unregister(instanceHandle);
            if (unregistered)
            {
                Tracer.TraceInformation("Stream handle {0} from session {1} released", instanceHandle, sessionHandle);
                return;
            }

            Tracer.TraceEvent(TraceEventType.Error, 0, "Cannot release Stream handle {0} from session {1}. It does not exist.", instanceHandle, sessionHandle);
            var ex = new InvalidHandleException();
            ex.Handle = instanceHandle;
            throw ex;
        }

        public void Stream_Write(long sessionHandle, long instanceHandle, byte[] buffer, int size)
        {
            LogEntry();
            var session = GetSession(sessionHandle);
            var stream = GetStream(session, instanceHandle);
            // Writes size bytes from offset 0, so buffer must hold at least size bytes.
            stream.Write(buffer, 0, size);
            Tracer.TraceInformation("Stream_Write: sessionHandle {0} instanceHandle {1} size {2} position {3}", sessionHandle, instanceHandle, size, stream.Position);
        }

        public byte[] Stream_Read(long sessionHandle, long instanceHandle, int size)
        {
            LogEntry();
            var session = GetSession(sessionHandle);
            var stream = GetStream(session, instanceHandle);
            if (size < 0)
            {
                throw new ArgumentOutOfRangeException("size");
            }
            // Only seekable streams get size clamped; e.g. Length 100, Position 90, size 50 gives
            // remaining 10 and a 10-byte read, and a position past the end gives 0.
            if (stream.CanSeek)
            {
                var remaining = Math.Max(0L, stream.Length - stream.Position);
                if (size > remaining)
                {
                    size = (int)remaining;
                }
            }
            var buffer = new byte[size];
            var byteRead = stream.Read(buffer, 0, size);
            // Read may return fewer bytes than asked, so the array is trimmed to exactly byteRead
            // bytes, which is empty at end of stream.
            if (byteRead < size)
            {
                var tempBuffer = new byte[byteRead];
                Array.Copy(buffer, tempBuffer, tempBuffer.Length);
                buffer = tempBuffer;
            }
            Tracer.TraceInformation("Stream_Read: sessionHandle {0} instanceHandle {1} byteRead {2} position {3}", sessionHandle, instanceHandle, byteRead, stream.Position);
            return buffer;
        }

        private Stream GetStream(ServerSideSession session, long instanceHandle)
        {
            // A null result from Find marks an unknown handle and is traced as Critical before the
            // throw.
            var stream = session.StreamService.Find(instanceHandle);
            if (stream == null)
            {
                Tracer.TraceEvent(TraceEventType.Critical, 0, "Bad Stream handle {0}", instanceHandle);
                var ex = new InvalidHandleException();
                ex.Handle = instanceHandle;
                throw ex;
            }
            return stream;
        }
    }
}
