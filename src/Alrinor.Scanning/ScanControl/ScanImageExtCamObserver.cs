/*
 * Records external camera images into an ImageScanExtCamResult. Each OnNext fills the result's
 * picture slot at the image's index and writes the processed image stream to the scan store as
 * binary data. OnCompleted and OnError stamp the end time and set the final state.
 */
using System;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.ScanControl
{
    internal class ScanImageExtCamObserver : System.IObserver<IImageContainerWithFisheyeModel>
    {
        private readonly ImageScanExtCamResult m_Result;
        private readonly IControlScanStore m_ScanStore;
        private readonly BinaryType m_BinaryType;

        public ScanImageExtCamObserver(ImageScanExtCamResult result, IControlScanStore scanStore, BinaryType binaryType)
        {
            m_Result = result;
            m_ScanStore = scanStore;
            m_BinaryType = binaryType;
        }

        public void OnCompleted()
        {
            m_Result.End = System.DateTime.Now;
            m_Result.Error = null;
            m_Result.State = ResultState.Success;
        }

        public void OnError(System.Exception error)
        {
            m_Result.End = System.DateTime.Now;
            m_Result.Error = error.Message;
            // Cancellation is recorded as Cancelled, and any other exception as Error.
            m_Result.State = (error is OperationCanceledException ? ResultState.Cancelled : ResultState.Error);

            // With no picture slots, the result name is cleared.
            if (m_Result.Pictures.Length < 1)
                m_Result.Name = null;
        }

        public void OnNext(IImageContainerWithFisheyeModel imageContainer)
        {
            // Without a store, images are ignored entirely, including their picture slots.
            if (m_ScanStore == null)
                return;


            // Exposure is stored as whole microseconds: TotalMilliseconds times 1000, truncated,
            // so 2.5 ms gives 2500.
            FishEyePicture fisheyePicture = new FishEyePicture(m_Result.Id, imageContainer.ImageIndex, null)
            {
                Center = imageContainer.Center,
                CaptureFace = imageContainer.Face,
                Name = imageContainer.Name,
                IsCompressed = imageContainer.ImageType == ImageType.JpegImage,
                Height = imageContainer.Height,
                Width = imageContainer.Width,
                ExposureTime = (int) (imageContainer.ExposureTime.TotalMilliseconds*1000),
                Model = new ExtCamFisheyeImageOrientation(imageContainer.RKin, imageContainer.VCamera, imageContainer.IsCamOriCalib),
                Timestamp = imageContainer.TimeStampBegin
            };

            // The lock serialises writes from concurrent OnNext calls; ImageIndex must lie within
            // the array.
            lock (this)
                m_Result._Pictures[imageContainer.ImageIndex] = fisheyePicture;

            // The same ImageIndex serves as line number, linking the binary data to its picture
            // slot.
            var binaryData = new BinaryData()
            {
                ResultId = m_Result.Id,
                BinaryType = m_BinaryType,
                Session = 0,
                Data = imageContainer.ProcessedDataStream,
                Size = (int)imageContainer.ProcessedDataStream.Length,
                TimeStampBegin = imageContainer.TimeStampBegin,
                TimeStampEnd = imageContainer.TimeStampEnd,
                LineNumber = imageContainer.ImageIndex
            };

            m_ScanStore.WriteBinaryData(binaryData);
        }
    }
}
