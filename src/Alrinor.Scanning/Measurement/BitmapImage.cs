using System;

namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// A 24-bit bitmap held as the bytes of a BMP file (<see cref="BitmapArray"/>): file and info header, then
    /// the rows top-down (negative height), blue, green, red per pixel, each row padded to 4 bytes.
    /// </summary>
    public class BitmapImage
    {
        private const int FileHeaderSize = 14;
        private const int InfoHeaderSize = 40;

        public BitmapImage(int width, int height)
        {
            this.Width = width;
            this.Height = height;
            this.Stride = (width * 3 + 3) / 4 * 4;
            int imageSize = this.Stride * height;
            this.BitmapArray = new byte[CalculateImageHeaderSize() + imageSize];
            byte[] b = this.BitmapArray;
            b[0] = (byte)'B';
            b[1] = (byte)'M';
            PutInt(b, 2, b.Length);
            PutInt(b, 10, CalculateImageHeaderSize());
            PutInt(b, 14, InfoHeaderSize);
            PutInt(b, 18, width);
            PutInt(b, 22, -height);
            b[26] = 1;
            b[28] = 24;
            PutInt(b, 34, imageSize);
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public int Stride { get; private set; }

        public byte[] BitmapArray { get; private set; }

        public static int CalculateImageHeaderSize()
        {
            return FileHeaderSize + InfoHeaderSize;
        }

        /// <summary>Sets the pixel in column <paramref name="x"/> of row <paramref name="y"/> (row 0 on top).</summary>
        public void DrawPixel(int x, int y, byte red, byte green, byte blue)
        {
            int offset = this.PixelOffset(x, y);
            this.BitmapArray[offset] = blue;
            this.BitmapArray[offset + 1] = green;
            this.BitmapArray[offset + 2] = red;
        }

        public void GetPixel(int x, int y, out byte red, out byte green, out byte blue)
        {
            int offset = this.PixelOffset(x, y);
            blue = this.BitmapArray[offset];
            green = this.BitmapArray[offset + 1];
            red = this.BitmapArray[offset + 2];
        }

        private int PixelOffset(int x, int y)
        {
            if (x < 0 || x >= this.Width || y < 0 || y >= this.Height)
            {
                throw new ArgumentOutOfRangeException(x < 0 || x >= this.Width ? "x" : "y");
            }
            return CalculateImageHeaderSize() + y * this.Stride + x * 3;
        }

        private static void PutInt(byte[] b, int offset, int value)
        {
            BitConverter.GetBytes(value).CopyTo(b, offset);
        }
    }
}
