using System.Collections.Generic;
using System.IO;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// Splits a stored blob slice of scan lines into its lines.
    /// </summary>
    public interface IRangeBlobSliceDecoder
    {
        BinaryType BlobBinaryType { get; }

        IEnumerable<Stream> GetLineStreams();
    }
}
