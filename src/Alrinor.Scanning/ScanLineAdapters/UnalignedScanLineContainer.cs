/*
 * Wraps a scan line buffer supplied by the caller in a raw scan line container without creating
 * any storage of its own. The constructor stores the buffer and marks tilt as not valid,
 * AllocateBuffers does nothing, and Dispose only clears references.
 */
using System;
using Alrinor.Scanning.P20;
using System.Runtime.CompilerServices;

namespace ScanLineAdapters
{
    /// <summary>
    /// Scan line container that wraps an existing unaligned buffer.
    /// It allocates no buffers of its own and reports tilt data as not valid.
    /// </summary>
    internal class UnalignedScanLineContainer : Alrinor.Scanning.P20.P20RawScanLineContainer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal UnalignedScanLineContainer(UnAlignedScanLineBuffer storageBuffer)
            : base(0, 0)
        {
            this.UnalignedBuffer = storageBuffer;
            // Tilt is marked not valid from construction, and nothing in this class sets it back.
            this.TiltValid = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void AllocateBuffers()
        {
            // Don't allocate buffers. They don't exist in this implementation.
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Dispose()
        {
            // A second Dispose call returns here, so the finalizer is suppressed and the
            // references are cleared only once.
            if (disposed == true)
            {
                return;
            }

            System.GC.SuppressFinalize(this);

            if (AlignedBuffer != null)
            {
                AlignedBuffer = null;
            }

            if (UnalignedBuffer != null)
            {
                // Only the reference is dropped; the buffer passed to the constructor is not
                // disposed here.
                UnalignedBuffer = null;
            }

            // Dispose managed resources
            if (ProcessedDataStream != null)
            {
                ProcessedDataStream = null;
            }

            disposed = true;
        }
    }
}
