using System;
using System.Runtime.InteropServices;

namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// The bytes of one scan line as they come from the sensor stream, in a managed array pinned for as
    /// long as the buffer lives, so that the stream can be read and written through <see cref="Pointer"/>.
    /// </summary>
    public class UnAlignedScanLineBuffer : IDisposable
    {
        private GCHandle handle;

        public UnAlignedScanLineBuffer(int size)
        {
            this.Buffer = new byte[size];
            this.handle = GCHandle.Alloc(this.Buffer, GCHandleType.Pinned);
        }

        ~UnAlignedScanLineBuffer()
        {
            this.Dispose();
        }

        public byte[] Buffer { get; private set; }

        public IntPtr Pointer
        {
            get { return this.handle.IsAllocated ? this.handle.AddrOfPinnedObject() : IntPtr.Zero; }
        }

        public void Dispose()
        {
            lock (this)
            {
                if (this.handle.IsAllocated)
                {
                    this.handle.Free();
                }
            }
            GC.SuppressFinalize(this);
        }
    }
}
