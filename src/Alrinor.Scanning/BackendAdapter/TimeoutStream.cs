/*
 * Wraps another stream and forwards every Stream member to it unchanged, so it can be used
 * wherever a Stream is expected. Through ITimeoutObject it also receives a session-timeout call.
 * That call closes the inner stream and, when the inner stream is a FileStream that was writable,
 * deletes its file. Apart from the inner stream reference, the wrapper keeps no state of its own.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.BackendAdapter
{
    public class TimeoutStream : Stream, ITimeoutObject
    {
        /// <summary>
        /// The wrapped stream is set once in the constructor and never replaced, so every member
        /// below acts on the same object.
        /// </summary>
        protected readonly Stream _stream;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimeoutStream(Stream stream)
        {
            // Rejecting null here means no forwarding member needs its own null check.
            if (stream == null)
            {
                throw new ArgumentNullException();
            }

            _stream = stream;
        }        

        /// <inheritdoc cref="ITimeoutObject.OnSessionTimeout" />
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSessionTimeout()
        {
            // This is read before Close because a closed stream reports CanWrite as false, so
            // reading it afterwards would never reach the delete.
            var canWrite = _stream.CanWrite;

            // call Close() first
            // This allows us to destroy the file on disk.
            Close();
            
            // Destroy the file if it was opened for writing.
            if (canWrite == false) return;

            // Only a FileStream exposes a path, so any other writable stream is just closed; a
            // file opened read-only is also left on disk.
            var fileStream = _stream as FileStream;
            if (fileStream == null) return;

            File.Delete(fileStream.Name);
        }

        #region Stream Implementation

        public override bool CanRead
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _stream.CanRead; }
        }

        public override bool CanSeek
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _stream.CanSeek; }
        }

        public override bool CanWrite
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _stream.CanWrite; }
        }

        public override long Length
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _stream.Length; }
        }

        public override long Position
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _stream.Position; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _stream.Position = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Flush()
        {
            _stream.Flush();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override long Seek(long offset, SeekOrigin origin)
        {
            return _stream.Seek(offset, origin);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetLength(long value)
        {
            _stream.SetLength(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Read(byte[] buffer, int offset, int count)
        {
            return _stream.Read(buffer, offset, count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Write(byte[] buffer, int offset, int count)
        {
            _stream.Write(buffer, offset, count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Close()
        {
            // Closes only the inner stream; OnSessionTimeout relies on this to release the file
            // before deleting it.
            _stream.Close();
        }

        #endregion
    }
}
