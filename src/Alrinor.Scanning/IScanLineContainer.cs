/*
 * Read-only view of one received scan line: processed data stream, begin/end timestamps, line
 * indices, direction and tilt validity.
 */
using System.IO;

namespace Alrinor.Scanning
{
    public interface IScanLineContainer
    {
        Stream ProcessedDataStream { get; }

        long TimeStampBegin { get; }

        long TimeStampEnd { get; }

        bool BackLine { get; }

        int LineTimeIndex { get; }

        int LineSpatialIndex { get; }

        bool TiltValid { get; }

        Measurement.IDecompressedLine PreviewScanLine { get; }
    }
}
