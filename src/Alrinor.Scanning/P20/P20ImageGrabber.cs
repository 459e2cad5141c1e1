/*
 * Puts a vector camera and a kinematics module behind the image grabber interface. CaptureImage
 * fills the raw frame of a P20ImageContainer made by CreateImageContainer, retrying on exceptions,
 * then stamps the container with the time span, exposure and current gains. MeasureColor reuses
 * that capture path and averages a square at the centre of the debayered picture. Live images go
 * through the camera's prepare, grab and cancel calls on a bitmap buffer from
 * CreateLiveImageContainer. The fault flag is set when retries run out and cleared by the next
 * successful capture.
 */
using System;
using System.Diagnostics;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// Takes snapshots and live images from the internal (vector) camera: image containers of
    /// <see cref="P20ImageContainer"/>, captures with retries, the colour of the image centre, and the live image mode.
    /// </summary>
    public class P20ImageGrabber : IImageGrabber
    {
        private static readonly TraceSource Tracer = new TraceSource("ImageGrabber");

        /// <summary>Width of a live image (the camera renders 320 x 240).</summary>
        private const int LiveImageWidth = 320;

        private readonly IVectorCamera _camera;
        private readonly IPointKinModule _kinModule;
        private bool _faulted;

        public P20ImageGrabber(IVectorCamera camera, IPointKinModule kinModule)
        {
            _camera = camera;
            _kinModule = kinModule;
            // Forwarded events carry this grabber as sender and EventArgs.Empty, not the camera's
            // own sender and arguments.
            _camera.ImageAcquired += (sender, e) => Raise(ImageAcquired);
            _camera.StateChanged += (sender, e) => Raise(CameraStateChanged);
        }

        public event EventHandler ImageAcquired;

        public event EventHandler CameraStateChanged;

        public int RecommendedNumberOfImageContainers
        {
            get { return 2; }
        }

        public ImageWhiteBalance WhiteBalance { get; set; }

        public bool CameraInitialized
        {
            // Any non-null state object counts as initialized; the state's value is not inspected.
            get { return _camera.State != null; }
        }

        public bool CameraFaulted
        {
            get { return _faulted; }
        }

        public CameraGains CameraGains { get; private set; }

        /// <summary>
        /// Integer division sets the height, so a width of 640 gives 480 and a width of 1001 gives
        /// 750.
        /// </summary>
        public IImageContainer CreateImageContainer(bool compressed, bool hdrImage, int width, int height)
        {
            // 4:3, whatever height is asked for
            return new P20ImageContainer(_kinModule, compressed, hdrImage, width, width * 3 / 4);
        }

        public void CaptureImage(IImageContainer imageContainerContainer, TimeSpan exposureTime, int maxNrOfRetries = 5)
        {
            // The cast throws InvalidCastException for any container not made by
            // CreateImageContainer.
            var image = (P20ImageContainer)imageContainerContainer;
            // Because attempt starts at 0, the default of 5 allows up to six grabs, and 0 allows
            // one. There is no delay between tries.
            for (int attempt = 0; ; ++attempt)
            {
                try
                {
                    // The begin tick is taken before the grab and the end tick after it, so the
                    // span covers the whole camera call, not only the exposure.
                    long begin = DateTime.UtcNow.Ticks;
                    TimeSpan exposed = _camera.GrabRawSnapShotImage(image.Width, exposureTime, CameraGains, image.RawImage, null);
                    // The exposure recorded is the one the camera returned, not the requested
                    // exposureTime.
                    image.SetCaptured(begin, DateTime.UtcNow.Ticks, exposed, CameraGains);
                    _faulted = false;
                    return;
                }
                catch (Exception ex)
                {
                    Tracer.TraceEvent(TraceEventType.Warning, 0, "Snapshot failed ({0}): {1}", attempt + 1, ex.Message);
                    // When the last try fails, the flag is raised and CameraStateChanged fires
                    // before the exception is rethrown with its original stack trace.
                    if (attempt >= maxNrOfRetries)
                    {
                        _faulted = true;
                        Raise(CameraStateChanged);
                        throw;
                    }
                }
            }
        }

        public void StartLog(string fileName)
        {
            _camera.StartLog(fileName);
        }

        public void StopLog()
        {
            _camera.StopLog();
        }

        /// <summary>
        /// The mean red, green and blue of the square of <paramref name="fieldOfInterestInPixels"/> at the centre of a
        /// snapshot.
        /// </summary>
        public ColorStatistics MeasureColor(TimeSpan exposureTime, int fieldOfInterestInPixels)
        {
            var image = (P20ImageContainer)CreateImageContainer(false, false, 640, 480);
            CaptureImage(image, exposureTime);
            var picture = new Texture(image.Width, image.Height, Texture.Format.R8_G8_B8);
            // The picture is built directly from the raw frame; the container's
            // ProcessedDataStream is left unset.
            _kinModule.ImageDebayeringAndRectification(picture, image.RawImage, false);
            // half is at least 1 and at most half the height. For example, 50 gives a 50 x 50
            // square spanning rows 215 to 264 of a 480-high image. An odd 51 also gives half 25,
            // and 0 gives a 2 x 2 square, so count is never zero.
            int half = Math.Max(1, Math.Min(fieldOfInterestInPixels, image.Height) / 2);
            double red = 0, green = 0, blue = 0;
            int count = 0;
            for (int y = image.Height / 2 - half; y < image.Height / 2 + half; ++y)
            {
                for (int x = image.Width / 2 - half; x < image.Width / 2 + half; ++x)
                {
                    // Pixels are three bytes each, stored row by row, and read here as red, green,
                    // blue.
                    int i = (y * image.Width + x) * 3;
                    red += picture.PixelStorage[i];
                    green += picture.PixelStorage[i + 1];
                    blue += picture.PixelStorage[i + 2];
                    ++count;
                }
            }
            return new ColorStatistics(red / count, green / count, blue / count);
        }

        public LiveImage CreateLiveImageContainer()
        {
            // a 24-bit bitmap that the camera paints below its header
            return new LiveImage { Data = new BitmapImage(LiveImageWidth, LiveImageWidth * 3 / 4).BitmapArray, Zoom = 1 };
        }

        public void PrepareLiveImageMode()
        {
            _camera.PrepareLiveImageMode();
        }

        public void CaptureLiveImage(LiveImage liveImageContainter)
        {
            // Passing the header size lets the camera write pixels after the bitmap header in
            // Data. The live container's exposure is a number of milliseconds.
            _camera.GrabLiveImage(liveImageContainter.Zoom, liveImageContainter.RotationAngle,
                TimeSpan.FromMilliseconds(liveImageContainter.ExposureTime), liveImageContainter.Data, BitmapImage.CalculateImageHeaderSize());
        }

        public void CancelLiveImageMode()
        {
            _camera.CancelLiveImageMode();
        }

        private void Raise(EventHandler handler)
        {
            // The handler arrives as a parameter, so the null check and the call use the same
            // delegate even if a subscriber leaves in between.
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
