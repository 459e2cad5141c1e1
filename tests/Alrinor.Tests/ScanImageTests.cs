/*
 * Runs three in-place edits on one encoded 5×3 24-bit BMP and decodes the bytes to check single
 * pixels: grey lookup of pseudo colours, inversion of a clipped rectangle, and a coloured outline.
 * Each call works on the buffer the previous one left.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Alrinor.Scanning.Measurement;
using Xunit;

namespace Alrinor.Tests
{
    public class ScanImageTests
    {
        [Fact]
        public void GreyViewWithFenceAndWindowOutlineLandsOnTheDecodedPixels()
        {
            // the image viewers (023) turn a pseudo-coloured scan image grey, invert the fence and outline windows in place
            Color Pseudo(int i) => Color.FromArgb(ImageUtils.IntensityMapRed[i], ImageUtils.IntensityMapGreen[i], ImageUtils.IntensityMapBlue[i]);
            byte[] data;
            using (var bitmap = new Bitmap(5, 3, PixelFormat.Format24bppRgb))
            using (var stream = new MemoryStream())
            {
                // Pseudo(i) is the map colour for intensity i, and the grey lookup turns it into
                // (i, i, i), as the (1, 1) check with 130 shows.
                bitmap.SetPixel(0, 0, Pseudo(200));
                bitmap.SetPixel(4, 2, Pseudo(10));
                bitmap.SetPixel(1, 1, Pseudo(130));
                // White is not a map colour, so the lookup leaves it alone.
                bitmap.SetPixel(3, 0, Color.White);
                bitmap.Save(stream, ImageFormat.Bmp);
                data = stream.ToArray();
            }
            // The size is read back from the BMP header in the bytes.
            Assert.Equal(5, ImageUtils.GetImageWidth(data));
            Assert.Equal(3, ImageUtils.GetImageHeigth(data));

            ImageUtils.PseudoColorsToScaleLookup(data, IntensityColorMap.Grey);
            ImageUtils.InvertRectangle(data, 3, 1, 5, 5);        // clipped to the image: x 3-4, y 1-2
            // The outline with thickness 1 starts at (0, 0), so that pixel becomes GreenYellow
            // while (1, 1) inside keeps its grey.
            ImageUtils.DrawRectangleBorder(data, 0, 0, 3, 3, 1, Color.GreenYellow);

            using (var decoded = new Bitmap(new MemoryStream(data)))
            {
                Assert.Equal(Color.GreenYellow.ToArgb(), decoded.GetPixel(0, 0).ToArgb());
                // Pseudo(10) turns into grey 10, and the inversion makes it 255 − 10 = 245.
                Assert.Equal(Color.FromArgb(245, 245, 245).ToArgb(), decoded.GetPixel(4, 2).ToArgb());
                Assert.Equal(Color.FromArgb(130, 130, 130).ToArgb(), decoded.GetPixel(1, 1).ToArgb()); // inside the outline
                Assert.Equal(Color.White.ToArgb(), decoded.GetPixel(3, 0).ToArgb());                 // no pseudo colour: kept
                Assert.Equal(Color.FromArgb(255, 255, 255).ToArgb(), decoded.GetPixel(3, 2).ToArgb()); // black background inverted
            }
        }
    }
}
