/*
 * Holds a stored picture as bytes and returns it in one of two forms. It can be a BitmapImage,
 * built pixel by pixel through System.Drawing, or a JPEG stream.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Alrinor.Scanning.Measurement.Decoders
{
    /// <summary>
    /// A stored picture: the image file the camera gave (JPEG, or a bitmap) as the blob slice holds it.
    /// </summary>
    internal class ImageBlobSliceDecoder : IImageBlobSliceDecoder
    {
        private readonly byte[] data;

        public ImageBlobSliceDecoder(Stream blobSliceStream)
        {
            using (var buffer = new MemoryStream())
            {
                // The whole slice is copied once, so Decode and GetJPEGStream can each read it
                // again from the start.
                blobSliceStream.CopyTo(buffer);
                this.data = buffer.ToArray();
            }
        }

        public BitmapImage Decode()
        {
            using (var image = new Bitmap(new MemoryStream(this.data)))
            {
                var bitmap = new BitmapImage(image.Width, image.Height);
                for (int y = 0; y < image.Height; ++y)
                {
                    for (int x = 0; x < image.Width; ++x)
                    {
                        // Only the red, green and blue channels are copied; alpha is dropped.
                        Color c = image.GetPixel(x, y);
                        bitmap.DrawPixel(x, y, c.R, c.G, c.B);
                    }
                }
                return bitmap;
            }
        }

        public Stream GetJPEGStream()
        {
            // FF D8 is the JPEG start-of-image marker. Such data is returned as a read-only view
            // without re-encoding; other formats are re-encoded by GDI+.
            if (this.data.Length > 1 && this.data[0] == 0xFF && this.data[1] == 0xD8)
            {
                return new MemoryStream(this.data, false);
            }
            var jpeg = new MemoryStream();
            using (var image = new Bitmap(new MemoryStream(this.data)))
            {
                image.Save(jpeg, ImageFormat.Jpeg);
            }
            // Rewound after Save so the caller reads from the first byte.
            jpeg.Position = 0;
            return jpeg;
        }
    }
}
