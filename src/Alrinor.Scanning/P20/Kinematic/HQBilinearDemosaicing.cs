/*
 * Converts in two passes: ReadRaw makes one int per pixel from the texture bytes, and DemosaicRaw
 * computes a full-resolution RGB array from 5x5 neighbourhoods of that mosaic. Demosaic then
 * samples that array bilinearly into the target texture, either by scaling the coordinates or at
 * the positions the displacement table gives. Pixels beyond the edges are mirrored by Reflect. The
 * kernel sums stay integers at sixteen times scale until Store rounds and clamps them.
 */
using System;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.P20.Kinematic
{
    /// <summary>
    /// Turns a raw Bayer image (RGGB) of the built-in camera into a colour image by gradient-corrected bilinear
    /// interpolation (Malvar, He, Cutler), rectified on request through the displacement table of the camera.
    /// </summary>
    public class HQBilinearDemosaicing
    {
        /// <summary>
        /// The table is a square grid with this many cells on a side, stored row by row, one packed
        /// uint per cell.
        /// </summary>
        private const int DisplacementTableSize = 1920;

        private readonly ImageDistortion imageDistortion;

        public HQBilinearDemosaicing(ImageDistortion imageDistortion)
        {
            this.imageDistortion = imageDistortion;
        }

        /// <summary>
        /// Demosaics the raw image (one byte a pixel in an R8_G8_B8 texture, 16-bit 10-bit samples in an
        /// R8_G8_B8_A8 texture) into <paramref name="correctedImage"/>, sampled to its size.
        /// </summary>
        public void Demosaic(Texture correctedImage, Texture uncorrectedImage, bool withDistortionCorrection)
        {
            int width = uncorrectedImage.Width;
            int height = uncorrectedImage.Height;
            byte[] rgb = DemosaicRaw(ReadRaw(uncorrectedImage), width, height);

            uint[] displacements = withDistortionCorrection ? this.imageDistortion.TransposedDisplacements : null;
            int targetWidth = correctedImage.Width;
            int targetHeight = correctedImage.Height;
            // Any format other than R8_G8_B8_A8 is written with three bytes per pixel.
            int step = correctedImage.PixelFormat == Texture.Format.R8_G8_B8_A8 ? 4 : 3;
            byte[] target = correctedImage.PixelStorage;
            for (int row = 0; row < targetHeight; row++)
            {
                for (int column = 0; column < targetWidth; column++)
                {
                    // Without the table the target is a scaled view: with source height 960 and
                    // target height 1080, target row 540 samples source row 480.
                    double sourceRow = row * (double)height / targetHeight;
                    double sourceColumn = column * (double)width / targetWidth;
                    if (displacements != null)
                    {
                        // the table gives for each rectified pixel its position in the raw image (1/32 pixel units)
                        int tableRow = row * DisplacementTableSize / targetHeight;
                        int tableColumn = column * DisplacementTableSize / targetWidth;
                        uint vector = displacements[tableRow * DisplacementTableSize + tableColumn];
                        // The high half is the row and the low half the column, both in 1/32 of a
                        // cell of the 1920 grid, then scaled to the raw size: a high half of 3200
                        // is 100 cells, which with height 960 becomes raw row 50.
                        sourceRow = (vector >> 16) * 0.03125 * height / DisplacementTableSize;
                        sourceColumn = (vector & 0xFFFF) * 0.03125 * width / DisplacementTableSize;
                    }

                    int index = (row * targetWidth + column) * step;
                    Sample(rgb, width, height, sourceRow, sourceColumn, target, index);
                    if (step == 4)
                    {
                        target[index + 3] = 255;
                    }
                }
            }
        }

        private static int[] ReadRaw(Texture image)
        {
            byte[] storage = image.PixelStorage;
            int[] raw = new int[image.Width * image.Height];
            if (image.PixelFormat == Texture.Format.R8_G8_B8_A8)
            {
                for (int i = 0; i < raw.Length; i++)
                {
                    // Two little-endian bytes per pixel, shifted right by two to an 8-bit scale:
                    // bytes 0xFF, 0x03 give 1023, then 255.
                    raw[i] = (storage[2 * i] | (storage[2 * i + 1] << 8)) >> 2;
                }
            }
            else
            {
                for (int i = 0; i < raw.Length; i++)
                {
                    raw[i] = storage[i];
                }
            }

            return raw;
        }

        private static byte[] DemosaicRaw(int[] raw, int width, int height)
        {
            byte[] rgb = new byte[width * height * 3];
            for (int row = 0; row < height; row++)
            {
                for (int column = 0; column < width; column++)
                {
                    // At mirrors out-of-range coordinates, so row -1 reads row 1 and column -2
                    // reads column 2.
                    int center = At(raw, width, height, row, column);
                    int vertical = At(raw, width, height, row - 1, column) + At(raw, width, height, row + 1, column);
                    int horizontal = At(raw, width, height, row, column - 1) + At(raw, width, height, row, column + 1);
                    int diagonal = At(raw, width, height, row - 1, column - 1) + At(raw, width, height, row - 1, column + 1)
                        + At(raw, width, height, row + 1, column - 1) + At(raw, width, height, row + 1, column + 1);
                    int farRow = At(raw, width, height, row, column - 2) + At(raw, width, height, row, column + 2);
                    int farColumn = At(raw, width, height, row - 2, column) + At(raw, width, height, row + 2, column);

                    // sixteen times the kernel sums: green at red or blue, red at blue (and blue at red),
                    // a colour at green from its row or from its column neighbours
                    int own = 16 * center;
                    // Each kernel's weights add up to 16; for green that is 8 + 4 x 4 - 2 x 4. A
                    // flat patch of 100 therefore gives 1600 and Store returns 100, and the same
                    // holds for the other three kernels.
                    int green = 8 * center + 4 * (vertical + horizontal) - 2 * (farRow + farColumn);
                    int opposite = 12 * center + 4 * diagonal - 3 * (farRow + farColumn);
                    int fromRow = 10 * center + 8 * horizontal - 2 * diagonal - 2 * farRow + farColumn;
                    int fromColumn = 10 * center + 8 * vertical - 2 * diagonal - 2 * farColumn + farRow;

                    // An even row and even column is a red site, an odd row and odd column a blue
                    // site, and the rest are green, so the mosaic starts with red at the origin.
                    bool redRow = (row & 1) == 0;
                    bool redColumn = (column & 1) == 0;
                    int index = (row * width + column) * 3;
                    if (redRow && redColumn)
                    {
                        Store(rgb, index, own, green, opposite);
                    }
                    else if (!redRow && !redColumn)
                    {
                        Store(rgb, index, opposite, green, own);
                    }
                    else if (redRow)
                    {
                        // Green on a red row: red comes from the row neighbours and blue from the
                        // column neighbours; the next branch swaps them for green on a blue row.
                        Store(rgb, index, fromRow, own, fromColumn);
                    }
                    else
                    {
                        Store(rgb, index, fromColumn, own, fromRow);
                    }
                }
            }

            return rgb;
        }

        private static int At(int[] raw, int width, int height, int row, int column)
        {
            return raw[Reflect(row, height) * width + Reflect(column, width)];
        }

        private static void Store(byte[] rgb, int index, int red16, int green16, int blue16)
        {
            // Adding 8 before the shift divides by 16 rounding halves up: 1607 gives 100 and 1608
            // gives 101. Negative sums from the sharpening terms stay negative after the shift and
            // clamp to 0.
            rgb[index] = Clamp((red16 + 8) >> 4);
            rgb[index + 1] = Clamp((green16 + 8) >> 4);
            rgb[index + 2] = Clamp((blue16 + 8) >> 4);
        }

        private static void Sample(byte[] rgb, int width, int height, double row, double column, byte[] target, int index)
        {
            // Clamping keeps the four neighbours inside the image, and on the last row or column
            // both neighbours are the same pixel; a row of 2.25 blends rows 2 and 3 with weights
            // 0.75 and 0.25.
            row = Math.Max(0.0, Math.Min(height - 1, row));
            column = Math.Max(0.0, Math.Min(width - 1, column));
            int row0 = (int)row;
            int column0 = (int)column;
            int row1 = Math.Min(row0 + 1, height - 1);
            int column1 = Math.Min(column0 + 1, width - 1);
            double fRow = row - row0;
            double fColumn = column - column0;
            for (int channel = 0; channel < 3; channel++)
            {
                double top = rgb[(row0 * width + column0) * 3 + channel] * (1 - fColumn) + rgb[(row0 * width + column1) * 3 + channel] * fColumn;
                double bottom = rgb[(row1 * width + column0) * 3 + channel] * (1 - fColumn) + rgb[(row1 * width + column1) * 3 + channel] * fColumn;
                // Math.Round rounds halves to even, so 2.5 becomes 2.
                target[index + channel] = (byte)Math.Round(top * (1 - fRow) + bottom * fRow);
            }
        }

        /// <summary>
        /// Mirrors without repeating the edge pixel: -1 becomes 1, and with size 10, index 10
        /// becomes 8. The final clamp catches images smaller than the reach: with size 1, index 1
        /// maps to -1 and then to 0.
        /// </summary>
        private static int Reflect(int index, int size)
        {
            if (index < 0)
            {
                index = -index;
            }

            if (index >= size)
            {
                index = 2 * size - 2 - index;
            }

            return Math.Max(0, Math.Min(size - 1, index));
        }

        private static byte Clamp(int value)
        {
            return (byte)Math.Max(0, Math.Min(255, value));
        }
    }
}
