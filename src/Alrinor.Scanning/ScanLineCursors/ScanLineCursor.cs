/*
 * Tracks reading progress in one scan line buffer and owns that buffer: disposing the cursor
 * disposes the buffer and drops it. The finalizer calls the same Dispose method.
 */
using System;

namespace ScanLineCursors
{
    internal class ScanLineCursor : IDisposable
    {
        public int LineTimeIndex { get; set; }

        public Alrinor.Scanning.P20.UnAlignedScanLineBuffer ScanLine { get; set; }

        /// <summary>
        /// Counts the bytes of the current line that have been generated but not yet read.
        /// </summary>
        public int UnreadGeneratedScanLineBytes { get; set; }

        ~ScanLineCursor()
        {
            Dispose();
        }

        public void Dispose()
        {
            lock (this)
            {
                // The buffer is set to null after it is disposed. A second call, such as the
                // finalizer after an explicit Dispose, then does nothing.
                if (ScanLine != null)
                {
                    ScanLine.Dispose();
                    ScanLine = null;
                }
            }
        }
    }
}
