using System;

namespace Alrinor.Scanning.Hardware
{
    /// <summary>
    /// The sensor's stream of scan lines, each in the layout of <see cref="Alrinor.Scanning.P20.SensorStreamFormat"/>.
    /// </summary>
    public interface ISensorStream
    {
        void Open();

        void Close();

        /// <summary>
        /// Copies the next <paramref name="requestedLengthInBytes"/> bytes of the stream to <paramref name="pData"/>.
        /// </summary>
        int ReadScanLine(IntPtr pData, int requestedLengthInBytes, TimeSpan timeout);

        void GetStreamStatistics(out bool isRunning, out double highestBufferUsage, out double currentBufferUsage,
            out bool bufferOverflow, out bool endOfStream);

        void FinalizeStream(TimeSpan timeout);
    }
}
