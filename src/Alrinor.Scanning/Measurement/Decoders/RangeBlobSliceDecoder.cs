using System.Collections.Generic;
using System.IO;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.P20;

namespace Alrinor.Scanning.Measurement.Decoders
{
    /// <summary>
    /// A blob slice of scan lines as the store wrote them one after the other: each line is found by its sync
    /// marker and sized by its header; bytes between lines (header and footer chunks of the scan) are passed over.
    /// </summary>
    internal class RangeBlobSliceDecoder : IRangeBlobSliceDecoder
    {
        private readonly Stream blobSliceStream;

        public RangeBlobSliceDecoder(Stream blobSliceStream, BinaryType binaryType)
        {
            this.blobSliceStream = blobSliceStream;
            this.BlobBinaryType = binaryType;
        }

        public BinaryType BlobBinaryType { get; private set; }

        public IEnumerable<Stream> GetLineStreams()
        {
            byte[] data;
            using (var buffer = new MemoryStream())
            {
                this.blobSliceStream.CopyTo(buffer);
                data = buffer.ToArray();
            }

            int headerSize = SensorStreamFormat.CalculateRawLineHeaderSize();
            int offset = 0;
            while (offset + headerSize <= data.Length)
            {
                if (IsLineStart(data, offset))
                {
                    SensorStreamFormat.P20ScanLineHeader header = SensorStreamFormat.ReadHeader(data, offset);
                    if (header.NumElevations >= 0 && header.NumReturns >= 0
                        && SensorStreamFormat.CheckLineSync(data, offset, header.NumElevations, header.NumReturns))
                    {
                        int size = SensorStreamFormat.CalculateRawLineSize(header.NumElevations, header.NumReturns);
                        yield return new MemoryStream(data, offset, size, false);
                        offset += size;
                        continue;
                    }
                }
                ++offset;
            }
        }

        private static unsafe bool IsLineStart(byte[] data, int offset)
        {
            fixed (byte* p = data)
            {
                return SensorStreamFormat.CheckSyncMarker(p + offset);
            }
        }
    }
}
