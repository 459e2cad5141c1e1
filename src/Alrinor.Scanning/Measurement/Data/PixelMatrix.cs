/*
 * Allocates an unpadded byte buffer for a grid of pixels and turns a pixel's column and row into
 * its bit or byte offset in that buffer, using the per-format size from BitsPerPixel.
 */
using System;

namespace Alrinor.Scanning.Measurement.Data
{
    /// <summary>
    /// An image of <see cref="Width"/> × <see cref="Height"/> pixels in <see cref="Format"/>, row by row from
    /// the top, without padding.
    /// </summary>
    public class PixelMatrix
    {
        public PixelMatrix(uint width, uint height, PixelFormat format)
        {
            this.Width = width;
            this.Height = height;
            this.Format = format;
            // The long product keeps large sizes from overflowing uint; e.g. 100 × 100 RGB888
            // gives 100·100·24/8 = 30000 bytes.
            this.Data = new byte[(long)width * height * BitsPerPixel(format) / 8];
        }

        public uint Width { get; private set; }

        public uint Height { get; private set; }

        public PixelFormat Format { get; private set; }

        public byte[] Data { get; private set; }

        public uint CalculatePixelOffsetInBits(uint column, uint row)
        {
            if (column >= this.Width || row >= this.Height)
            {
                throw new ArgumentOutOfRangeException(column >= this.Width ? "column" : "row");
            }
            // Row by row: at width 4 in Int32, column 2 of row 1 is at (1·4+2)·32 = 192 bits,
            // which is byte 24.
            return (row * this.Width + column) * (uint)BitsPerPixel(this.Format);
        }

        public uint CalculatePixelOffsetInBytes(uint column, uint row)
        {
            return this.CalculatePixelOffsetInBits(column, row) / 8;
        }

        public static int BitsPerPixel(PixelFormat format)
        {
            switch (format)
            {
                case PixelFormat.Byte:
                    return 8;
                case PixelFormat.RGB888:
                    return 24;
                // Int32 and Float both land here as 32-bit formats.
                default:
                    return 32;
            }
        }
    }
}
