/*
 * Wraps a file stream for forward-only reading and counts the bytes it hands out. After each read
 * it raises FileReadProgress with the running position and the file length taken at construction.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace ProgressStreams
{
    class ProgressReportingStream : Stream
    {
        public class FileReadProgressEventArgs : EventArgs
        {
            /// <summary>
            /// Bytes read so far, and the file length captured when the stream was created.
            /// </summary>
            public long Position;
            public long Length;

            public FileReadProgressEventArgs(long position, long length) {
                Position = position;
                Length = length;
            }
        }

        private readonly FileStream _file;
        private readonly long _length;
        private long _position;

        public event EventHandler<FileReadProgressEventArgs> FileReadProgress;

        public ProgressReportingStream(FileStream file) {
            this._file = file;
            this._length = file.Length;
            this._position = 0;

            if (FileReadProgress != null)
            {
                FileReadProgress(this, new FileReadProgressEventArgs(_position, _length));
            }
        }

        /// <summary>
        /// Fraction read, using the file's current length: 512 of 2048 bytes gives 0.25, and an
        /// empty file gives NaN from 0/0.
        /// </summary>
        public double GetProgress() {
            return (double)_position / (double)_file.Length;
        }


        public override bool CanRead {
            get { return true; }
        }

        /// <summary>
        /// Forward-only and read-only: seeking, setting the position or length, and writing all
        /// throw.
        /// </summary>
        public override bool CanSeek {
            get { return false; }
        }

        public override bool CanWrite {
            get { return false; }
        }

        public override void Flush() {
        }

        public override long Length {
            // Callers that need the total should use the event's Length or GetProgress instead.
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public override long Position {
            get { return _position; }
            set { throw new Exception("The method or operation is not implemented."); }
        }

        public override int Read(byte[] buffer, int offset, int count) {
            int bytesRead = _file.Read(buffer, offset, count);
            // Advances by the bytes actually returned; at end of file that is 0, so the event
            // still fires with an unchanged position.
            _position += bytesRead;

            if (FileReadProgress != null)
            {
                FileReadProgress(this, new FileReadProgressEventArgs(_position, _length));
            }

            return bytesRead;
        }

        public override long Seek(long offset, SeekOrigin origin) {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void SetLength(long value) {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void Write(byte[] buffer, int offset, int count) {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
