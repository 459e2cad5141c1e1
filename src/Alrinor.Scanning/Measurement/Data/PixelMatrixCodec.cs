using System.IO;
using System.IO.Compression;

namespace Alrinor.Scanning.Measurement.Data
{
    /// <summary>
    /// Writes a <see cref="PixelMatrix"/> to a stream: width, height and pixel format (three Int32), then the pixels, deflated.
    /// </summary>
    public class PixelMatrixCodec
    {
        private readonly Stream stream;

        public PixelMatrixCodec(Stream stream)
        {
            this.stream = stream;
        }

        public void Encode(PixelMatrix pixelMatrix)
        {
            var writer = new BinaryWriter(stream);
            writer.Write((int)pixelMatrix.Width);
            writer.Write((int)pixelMatrix.Height);
            writer.Write((int)pixelMatrix.Format);
            writer.Flush();
            using (var deflate = new DeflateStream(stream, CompressionMode.Compress, true))
            {
                deflate.Write(pixelMatrix.Data, 0, pixelMatrix.Data.Length);
            }
        }
    }
}
