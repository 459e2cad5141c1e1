/*
 * Allocates one zeroed unmanaged block with a vector for each of the eight content types, all of
 * the same size, plus 16 spare bytes. GetVector rounds the block's start up to a 16-byte boundary
 * and steps by the vector size. The block is freed once, by Dispose or by the finalizer, after
 * which GetVector throws ObjectDisposedException.
 */
using System;
using System.Runtime.InteropServices;

namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// The decoded values of one scan line, one float vector per content type in unmanaged memory,
    /// each vector starting on a 16-byte boundary. Directions have one value per elevation; ranges and
    /// intensities one per elevation and return, return by return.
    /// </summary>
    public unsafe class AlignedScanLineBuffer : IDisposable
    {
        public enum BufferContentType
        {
            Azimuth,
            Elevation,
            Range,
            Intensity,
            CosAzimuth,
            SinAzimuth,
            CosElevation,
            SinElevation
        }

        private const int Alignment = 16;
        private static readonly int NumContentTypes = Enum.GetValues(typeof(BufferContentType)).Length;

        private IntPtr memory;
        private readonly int vectorBytes;

        public AlignedScanLineBuffer(int numElevations, int numReturns)
        {
            this.NumElevations = numElevations;
            this.NumReturns = numReturns;
            // Never less than one float, and returns below 1 count as 1: 100 elevations and 3
            // returns give 300 floats.
            int floats = Math.Max(1, numElevations * Math.Max(1, numReturns));
            // Rounded up to a multiple of 16 so every vector after the first also starts aligned:
            // 5 floats are 20 bytes, padded to 32.
            this.vectorBytes = (floats * sizeof(float) + Alignment - 1) / Alignment * Alignment;
            // The extra 16 bytes cover the up to 15 bytes skipped when the start is aligned.
            int size = this.vectorBytes * NumContentTypes + Alignment;
            this.memory = Marshal.AllocHGlobal(size);
            byte* p = (byte*)this.memory;
            // AllocHGlobal does not clear memory, so the block is zeroed here.
            for (int i = 0; i < size; ++i)
            {
                p[i] = 0;
            }
        }

        ~AlignedScanLineBuffer()
        {
            this.Dispose();
        }

        public int NumElevations { get; private set; }

        public int NumReturns { get; private set; }

        public void* GetVector(BufferContentType contentType)
        {
            if (this.memory == IntPtr.Zero)
            {
                throw new ObjectDisposedException("AlignedScanLineBuffer");
            }
            long start = ((long)this.memory + Alignment - 1) / Alignment * Alignment;
            return (void*)(start + (long)contentType * this.vectorBytes);
        }

        public void Dispose()
        {
            lock (this)
            {
                if (this.memory != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(this.memory);
                    this.memory = IntPtr.Zero;
                }
            }
            GC.SuppressFinalize(this);
        }
    }
}
