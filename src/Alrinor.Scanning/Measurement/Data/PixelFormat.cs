/*
 * Pixel layouts of a PixelMatrix; BitsPerPixel gives each one's size.
 */
namespace Alrinor.Scanning.Measurement.Data
{
    public enum PixelFormat
    {
        Byte,
        Int32,
        Float,
        RGB888
    }
}
