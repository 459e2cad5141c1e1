/*
 * Wraps another stream for reading only and raises ChangeOccurred after every Read with the inner
 * stream's position and the byte count that call returned. Length and Position are taken from the
 * inner stream, while seeking, writing and setting the position throw NotSupportedException.
 * Disposal is not overridden, so closing the wrapper leaves the inner stream open.
 */
using System;
using System.IO;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Reads another stream and reports after each read how far it got and by how many bytes (firmware upload progress).
    /// </summary>
    public class ByteStream : Stream
    {
        private readonly Stream inner;

        public ByteStream(Stream inner)
        {
            this.inner = inner;
        }

        public event EventHandler<ByteStreamChangedEventArgs> ChangeOccurred;

        public override bool CanRead { get { return true; } }

        public override bool CanSeek { get { return false; } }

        public override bool CanWrite { get { return false; } }

        public override long Length { get { return inner.Length; } }

        public override long Position
        {
            get { return inner.Position; }
            set { throw new NotSupportedException(); }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int read = inner.Read(buffer, offset, count);
            // The handler is copied first so an unsubscribe between the check and the call cannot
            // leave it null.
            var handler = ChangeOccurred;
            // Raised even for a zero-byte read: reading 4096 bytes from position 0 reports (4096,
            // 4096), and an empty read at the end reports the final position with 0.
            if (handler != null)
                handler(this, new ByteStreamChangedEventArgs(inner.Position, read));
            return read;
        }

        /// <summary>
        /// Nothing is written or buffered here, so Flush has nothing to do.
        /// </summary>
        public override void Flush()
        {
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }
    }

    public class ByteStreamChangedEventArgs : EventArgs
    {
        public ByteStreamChangedEventArgs(long currentPosition, long changeBy)
        {
            CurrentPosition = currentPosition;
            ChangeBy = changeBy;
        }

        public long CurrentPosition { get; private set; }

        public long ChangeBy { get; private set; }
    }
}
