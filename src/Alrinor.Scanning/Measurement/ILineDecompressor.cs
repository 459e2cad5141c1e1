using System.IO;

namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// Reads one stored scan line and decodes it into the arrays of its <see cref="IDecompressedLine"/>.
    /// </summary>
    public interface ILineDecompressor
    {
        void ReadLine(Stream stream);

        void DecodeLine(bool decodeDirections);
    }
}
