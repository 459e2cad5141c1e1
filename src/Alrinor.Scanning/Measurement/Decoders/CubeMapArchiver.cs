/*
 * Writes a CubeMap to a new in-memory stream and reads one back. The resolution and format go
 * first, uncompressed, then the six faces' pixel buffers in face order as one deflated stream.
 * Decode builds an empty CubeMap from the header and fills each face from that stream in the same
 * order.
 */
using System.IO;
using System.IO.Compression;
using Alrinor.Scanning.Measurement.Data;

namespace Alrinor.Scanning.Measurement.Decoders
{
    /// <summary>
    /// Stores a cube map: resolution and pixel format (two Int32), then the six faces' pixels, deflated.
    /// </summary>
    public static class CubeMapArchiver
    {
        public static Stream Encode(CubeMap cubeMap)
        {
            var result = new MemoryStream();
            var writer = new BinaryWriter(result);
            writer.Write((int)cubeMap.Resolution);
            writer.Write((int)cubeMap.Format);
            // The flush puts the header into the stream before the deflated bytes follow it.
            writer.Flush();
            using (var deflate = new DeflateStream(result, CompressionMode.Compress, true))
            {
                for (int i = 0; i < CubeMap.NumFaces; ++i)
                {
                    byte[] data = cubeMap.Face(i).Data;
                    deflate.Write(data, 0, data.Length);
                }
            }
            // Rewound so the caller reads from the start.
            result.Position = 0;
            return result;
        }

        /// <summary>
        /// Reads a cube map written by <see cref="Encode"/>.
        /// </summary>
        public static CubeMap Decode(Stream stream)
        {
            var reader = new BinaryReader(stream);
            var cubeMap = new CubeMap((uint)reader.ReadInt32(), (PixelFormat)reader.ReadInt32());
            using (var deflate = new DeflateStream(stream, CompressionMode.Decompress, true))
            {
                for (int i = 0; i < CubeMap.NumFaces; ++i)
                {
                    byte[] data = cubeMap.Face(i).Data;
                    int read = 0, n;
                    // Read may return fewer bytes than asked, so it loops until the face is full
                    // or the data ends; a short stream leaves the rest of the face zero.
                    while (read < data.Length && (n = deflate.Read(data, read, data.Length - read)) > 0)
                    {
                        read += n;
                    }
                }
            }
            return cubeMap;
        }
    }
}
