/*
 * Receives images from an imaging run and records each one in an ImageScanResult. OnNext builds a
 * Picture entry from the container's metadata, stores it under its image index, and writes the
 * processed image stream to the control scan store as binary data of the configured type.
 * OnCompleted and OnError stamp the end time and set the final state. Without a store, OnNext
 * records nothing at all.
 */
namespace Alrinor.Scanning.ScanControl
{
    using System;
    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.Hardware;

    /// <summary>
    /// Observer for scan images.
    /// </summary>
    class ScanImageObserver : IObserver<IImageContainerWithPinholeModel>
    {
        private readonly ImageScanResult scanResult;

        private readonly IControlScanStore scanStore;

        private readonly BinaryType binaryType;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScanImageObserver"/> class.
        /// </summary>
        /// <param name="result">The ImageScanResult.</param>
        /// <param name="scanStore">The ControlScanStore.</param>
        /// <param name="binaryType">The BinaryType to write the binary data.</param>
        public ScanImageObserver(ImageScanResult result, IControlScanStore scanStore, BinaryType binaryType)
        {
            this.scanResult = result;
            this.scanStore = scanStore;
            this.binaryType = binaryType;
        }

        /// <inheritdoc />
        public void OnCompleted()
        {
            // Clears any error message left by an earlier OnError call.
            this.scanResult.End = DateTime.Now;
            this.scanResult.Error = null;
            this.scanResult.State = ResultState.Success;
        }

        /// <inheritdoc />
        public void OnError(Exception error)
        {
            this.scanResult.End = DateTime.Now;
            this.scanResult.Error = error.Message;
            // Any OperationCanceledException, including derived types, counts as Cancelled; every
            // other exception counts as Error.
            this.scanResult.State = error is OperationCanceledException ? ResultState.Cancelled : ResultState.Error;
        }

        /// <inheritdoc />
        public void OnNext(IImageContainerWithPinholeModel imageContainer)
        {
            // Without a store, the picture metadata is skipped as well, not only the binary write.
            if (this.scanStore == null)
            {
                return;
            }

            // Jpeg and JpegHdr count as compressed, and TiffHdr and JpegHdr count as HDR. Ticks
            // are 100 ns, so dividing by 10 gives microseconds: 5 ms is 50,000 ticks, stored as
            // 5,000.
            var pictureInformation = new Picture(this.scanResult.Id, imageContainer.ImageIndex, null)
            {
                Center = imageContainer.Center, CaptureFace = imageContainer.Face, Name = imageContainer.Name,
                IsCompressed = imageContainer.ImageType == ImageType.JpegImage || imageContainer.ImageType == ImageType.JpegHdrImage, IsHdr = imageContainer.ImageType == ImageType.TiffHdrImage || imageContainer.ImageType == ImageType.JpegHdrImage, Height = imageContainer.Height, Width = imageContainer.Width,
                ExposureTime = (int)(imageContainer.ExposureTime.Ticks / 10), Inner = imageContainer.InternalOri, Outer = imageContainer.ExternalOri,
                Timestamp = imageContainer.TimeStampBegin,
                Gains = imageContainer.Gains
            };

            // The lock is taken on the observer itself so that concurrent OnNext calls do not
            // write the picture collection at the same time. A repeated image index replaces the
            // earlier entry.
            lock (this)
            {
                this.scanResult._Pictures[imageContainer.ImageIndex] = pictureInformation;
            }

            // The stream length is cast to int for Size. LineNumber carries the image index, and
            // Session is always 0.
            var picture = new BinaryData(); picture.ResultId = this.scanResult.Id; picture.BinaryType = this.binaryType; picture.Session = 0; picture.Data = imageContainer.ProcessedDataStream; picture.Size = (int)imageContainer.ProcessedDataStream.Length; picture.TimeStampBegin = imageContainer.TimeStampBegin; picture.TimeStampEnd = imageContainer.TimeStampEnd; picture.LineNumber = imageContainer.ImageIndex;

            this.scanStore.WriteBinaryData(picture);
        }
    }
}
