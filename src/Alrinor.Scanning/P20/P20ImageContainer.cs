using System;
using System.IO;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// One snapshot of the internal camera: the raw Bayer frame the camera fills (<see cref="RawImage"/>, square, as wide
    /// as the image), and after <see cref="ProcessCapturedImage"/> the demosaiced, rectified picture as a JPEG or a 24-bit
    /// bitmap in <see cref="ProcessedDataStream"/>, with the pinhole model of the camera at its position.
    /// </summary>
    public class P20ImageContainer : IImageContainerWithPinholeModel
    {
        private readonly IPointKinModule _kinModule;
        private readonly bool _compressed;

        public P20ImageContainer(IPointKinModule kinModule, bool compressed, bool hdrImage, int width, int height)
        {
            _kinModule = kinModule;
            _compressed = compressed;
            Width = width;
            Height = height;
            // the simulated and the scanner's camera both deliver 8-bit frames here: an HDR request gives the plain image
            ImageType = compressed ? ImageType.JpegImage : ImageType.Rgb;
            RawImage = new Texture(width, width, Texture.Format.R8_G8_B8);
            Center = new SensorDirection(0, 0);
            Face = Face.Face1;
            Tilt = Tilt.PerfectlyLevelled;
            Name = string.Empty;
        }

        public Texture RawImage { get; private set; }

        public Stream ProcessedDataStream { get; private set; }

        public long TimeStampBegin { get; private set; }

        public long TimeStampEnd { get; private set; }

        public SensorDirection Center { get; private set; }

        public Face Face { get; private set; }

        public int Height { get; private set; }

        public int Width { get; private set; }

        public TimeSpan ExposureTime { get; private set; }

        public string Name { get; private set; }

        public Tilt Tilt { get; set; }

        public ImageType ImageType { get; private set; }

        public int ImageIndex { get; private set; }

        public CameraGains Gains { get; private set; }

        public InteriorOrientation InternalOri { get; private set; }

        public ExteriorOrientation ExternalOri { get; private set; }

        /// <summary>Where the image is taken: its direction, face, name and index, and the camera's pinhole model there.</summary>
        public void SetPosition(ImagePosition position, IPointKinModule kinModule)
        {
            Center = position.Direction;
            Face = position.Face;
            Name = position.Name;
            ImageIndex = position.InternalIndex;
            var model = kinModule.CameraPinholeModel(position.Direction, position.Face, Width, Height);
            ExternalOri = model.Item1;
            InternalOri = model.Item2;
        }

        /// <summary>Records a capture: its time span (ticks), exposure and gains.</summary>
        public void SetCaptured(long timeStampBegin, long timeStampEnd, TimeSpan exposureTime, CameraGains gains)
        {
            TimeStampBegin = timeStampBegin;
            TimeStampEnd = timeStampEnd;
            ExposureTime = exposureTime;
            Gains = gains;
        }

        public void ProcessCapturedImage()
        {
            var picture = new Texture(Width, Height, Texture.Format.R8_G8_B8);
            _kinModule.ImageDebayeringAndRectification(picture, RawImage, true);
            byte[] rgb = picture.PixelStorage;
            if (_compressed)
            {
                using (var bitmap = new System.Drawing.Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                {
                    for (int y = 0; y < Height; ++y)
                    {
                        for (int x = 0; x < Width; ++x)
                        {
                            int i = (y * Width + x) * 3;
                            bitmap.SetPixel(x, y, System.Drawing.Color.FromArgb(rgb[i], rgb[i + 1], rgb[i + 2]));
                        }
                    }
                    var jpeg = new MemoryStream();
                    bitmap.Save(jpeg, System.Drawing.Imaging.ImageFormat.Jpeg);
                    jpeg.Position = 0;
                    ProcessedDataStream = jpeg;
                }
                return;
            }
            var bmp = new BitmapImage(Width, Height);
            for (int y = 0; y < Height; ++y)
            {
                for (int x = 0; x < Width; ++x)
                {
                    int i = (y * Width + x) * 3;
                    bmp.DrawPixel(x, y, rgb[i], rgb[i + 1], rgb[i + 2]);
                }
            }
            ProcessedDataStream = new MemoryStream(bmp.BitmapArray, false);
        }
    }
}
