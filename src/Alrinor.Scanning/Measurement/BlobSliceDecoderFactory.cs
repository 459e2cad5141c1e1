using System;
using System.IO;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement.Decoders;

namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// Makes the decoder of a stored blob slice: <see cref="IImageBlobSliceDecoder"/> for pictures,
    /// <see cref="IRangeBlobSliceDecoder"/> for scan lines.
    /// </summary>
    public static class BlobSliceDecoderFactory
    {
        public static T Create<T>(Stream blobSliceStream, BinaryType binaryType) where T : class
        {
            if (typeof(T) == typeof(IImageBlobSliceDecoder))
            {
                return new ImageBlobSliceDecoder(blobSliceStream) as T;
            }
            if (typeof(T) == typeof(IRangeBlobSliceDecoder))
            {
                return new RangeBlobSliceDecoder(blobSliceStream, binaryType) as T;
            }
            throw new NotSupportedException(string.Format("No blob slice decoder {0} for binary type {1}", typeof(T).Name, binaryType));
        }
    }
}
