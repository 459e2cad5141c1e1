/*
 * Streams scan result frames to a scan store over one raw TCP connection, using BinaryWriter's
 * little-endian encoding. Each frame starts with the 8-byte sync value, a zero short and a command
 * short, carries an optional payload, and ends with the sync value again. Prepare and finalize
 * frames carry no payload. WriteBinaryData does not flush, so its bytes can wait in the socket
 * until a later flush; PrepareTaskResult and FinalizeResult both flush. FinalizeResult called with
 * null then blocks until the store echoes the sync value back, so the caller knows the written
 * data has been handled before it moves on.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.ScanControl
{
    internal class ControlScanStoreBinaryTcpProxy : IControlScanStore, IDisposable
    {
        /// <summary>
        /// Marks both ends of every frame, and is the only value FinalizeResult accepts as the
        /// store's acknowledgement.
        /// </summary>
        private const ulong SyncSequence = 4822678189205111ul;
        private const int SendBufferSize = 1048576;
        /// <summary>
        /// Command codes, written as the second short of each frame header.
        /// </summary>
        private const short BinaryProxyPrepare = 3;
        private const short BinaryProxyData = 4;
        private const short BinaryProxyFinalize = 5;

        private readonly BinaryWriter _binaryWriter;
        private readonly BinaryReader _binaryReader;
        private readonly string _scanStoreAddress;

        private readonly TraceSource _trace =
            new TraceSource("SCANCTRL");

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ControlScanStoreBinaryTcpProxy(string scanStoreAddress, int scanStorePort = 10001)
        {
            _scanStoreAddress = scanStoreAddress;

            // With Nagle's algorithm left on and a 1 MiB send buffer, the many small header writes
            // can be coalesced with line data into larger TCP segments.
            var tcpClient = new TcpClient {NoDelay = false, SendBufferSize = SendBufferSize};

            IPAddress ipAddress;
            // A literal IP address connects directly and anything else is resolved as a host name.
            // Connect blocks and throws a SocketException if the store can't be reached, so
            // construction fails instead of yielding an unconnected proxy.
            if (IPAddress.TryParse(scanStoreAddress, out ipAddress))
            {
                tcpClient.Connect(ipAddress, scanStorePort);
            }
            else
            {
                tcpClient.Connect(scanStoreAddress, scanStorePort);
            }

            // Writer and reader wrap the same NetworkStream, so frames go out and the
            // acknowledgement read in FinalizeResult comes back on one connection.
            _binaryWriter = new BinaryWriter(tcpClient.GetStream());
            _binaryReader = new BinaryReader(tcpClient.GetStream());
        }

        #region IControlScanStore

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool InsertOrUpdate(Setup setup, ActivityGroup activityGroup, bool createSetupThumbnail)
        {
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasSufficientDiskSpace(Guid projectId, Activity[] activities)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ProjectInfo GetProjectInfo(Guid projectId)
        {
            var scanInfo = new ProjectInfo(Guid.NewGuid(), @"Dummy Project", ScannerType.ScanStation2);
            return scanInfo;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string PrepareTaskResult(Result result, params BinaryType[] binaryType)
        {
            _binaryWriter.Write(SyncSequence);
            _binaryWriter.Write((short) 0);
            _binaryWriter.Write(BinaryProxyPrepare);
            _binaryWriter.Write(SyncSequence);
            _binaryWriter.Flush();

            return "";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void WriteBinaryData(BinaryData blob)
        {
            _binaryWriter.Write(SyncSequence);
            _binaryWriter.Write((short) 0);
            _binaryWriter.Write(BinaryProxyData);
            // The payload is, in order: 16 result id bytes, the binary type as a 4-byte int, then
            // session, line number, both time stamps and size at their own field widths, then the
            // raw data and the closing sync value. The receiver must read the fields in exactly
            // this order.
            _binaryWriter.Write(blob.ResultId.ToByteArray());
            _binaryWriter.Write((int) blob.BinaryType);
            _binaryWriter.Write(blob.Session);
            _binaryWriter.Write(blob.LineNumber);
            _binaryWriter.Write(blob.TimeStampBegin);
            _binaryWriter.Write(blob.TimeStampEnd);
            _binaryWriter.Write(blob.Size);
            // Stream.CopyTo copies from the data stream's current position to its end, so Position
            // must be reset to 0 before a resend; the combination proxy and the container both do
            // this.
            blob.Data.CopyTo(_binaryWriter.BaseStream);
            _binaryWriter.Write(SyncSequence);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FinalizeResult(Result result)
        {
            _binaryWriter.Write(SyncSequence);
            _binaryWriter.Write((short) 0);
            _binaryWriter.Write(BinaryProxyFinalize);
            _binaryWriter.Write(SyncSequence);
            _binaryWriter.Flush();

            // Only a null result waits for the acknowledgement; a non-null result returns right
            // after the flush without reading anything.
            if (result == null)
            {
                _trace.TraceEvent(TraceEventType.Verbose, 0,
                                  "FinalizeResult: Wait for binary data to be stored...");

                // Blocks until eight bytes arrive. ReadUInt64 throws EndOfStreamException if the
                // store closes the connection first, and any other value is rejected as a lost
                // frame boundary.
                var synchSequence = _binaryReader.ReadUInt64();
                if (synchSequence != SyncSequence)
                {
                    throw new Exception("Synch sequence mismatch");
                }

                _trace.TraceEvent(TraceEventType.Verbose, 0,
                                  "FinalizeResult: Binary data stored.");
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetUri()
        {
            return new string[] { _scanStoreAddress };
        }

        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Closing the writer closes the shared network stream, which also ends the connection
            // the reader uses.
            _binaryWriter.Close();
        }
    }
}
