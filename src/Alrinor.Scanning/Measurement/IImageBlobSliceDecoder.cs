using System.IO;

namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// Reads a stored picture.
    /// </summary>
    public interface IImageBlobSliceDecoder
    {
        BitmapImage Decode();

        Stream GetJPEGStream();
    }
}
