namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A camera image held as a plain byte buffer.
    /// </summary>
    public class Texture
    {
        /// <summary>
        /// The pixel layout of a texture.
        /// </summary>
        public enum Format
        {
            R8_G8_B8,
            R8_G8_B8_A8
        }

        public Texture(int width, int height, Format pixelFormat)
        {
            this.Width = width;
            this.Height = height;
            this.PixelFormat = pixelFormat;
            this.PixelStorage = new byte[width * height * BytesPerPixel(pixelFormat)];
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public Format PixelFormat { get; private set; }

        public byte[] PixelStorage { get; private set; }

        private static int BytesPerPixel(Format pixelFormat)
        {
            return pixelFormat == Format.R8_G8_B8_A8 ? 4 : 3;
        }
    }
}
