/*
 * Wraps one picture from an image scan for the scanner API by copying its metadata and exposing
 * its binary as a JPEG stream. The constructor copies the picture bytes into a private memory
 * stream first, then hands that stream to a decoder chosen by the blob's binary type. The
 * decoder's JPEG stream is stored in JpegStream.
 */
using System;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    internal class ImageDataImpl : IImageData
    {
        private readonly Scanning.Data.ImageScanResult m_imageResult;
        private readonly Scanning.Data.Picture m_Picture;
        private System.IO.Stream m_pictureStream;

        public IExtOrientation Outer { get; set; }
        public IIntOrientation Inner { get; set; }
        public System.IO.Stream JpegStream { get; set; }
        public string PictureName { get; set; }
        public int PictureIndex { get; set; }
        public bool IsHdr { get; set; }
        public TimeSpan ExposureTime { get; set; }

        public ImageDataImpl(Scanning.Data.ImageScanResult imageResult, Scanning.Data.Picture picture, System.IO.Stream pictureStream)
        {
            m_imageResult = imageResult;
            m_Picture = picture;
            // This must run before GetJpegStream, which decodes from m_pictureStream; m_Picture
            // must also be set first, since BinaryType reads it.
            PrepareStream(pictureStream);

            PictureName = picture.Name;
            PictureIndex = picture.Index;
            Outer = new ExtOrientationImpl(m_Picture.Outer);
            Inner = new IntOrientationImpl(m_Picture.Inner);
            JpegStream = GetJpegStream();
            IsHdr = picture.IsHdr;
            // The value is taken as a count of microseconds, because one microsecond is ten
            // 100-nanosecond ticks: 250 becomes 2500 ticks, or 0.25 ms; the cast to long drops any
            // fraction.
            ExposureTime = new TimeSpan((long)(picture.ExposureTime * 10));
        }

        private void PrepareStream(System.IO.Stream am)
        {
            // Copies whether or not the caller's stream can seek, reading from its current
            // position to the end.
            m_pictureStream = new System.IO.MemoryStream();
            am.CopyTo(m_pictureStream);
            // Rewinds so that the decoder reads the copy from its first byte.
            m_pictureStream.Position = 0;
            m_pictureStream.Flush();
        }

        private Alrinor.Scanning.Data.BinaryType BinaryType
        {
            get
            {
                return m_Picture.Blob.BinaryType;
            }
        }


        /// <summary>
        /// Returns image binary as JPEG image stream.
        /// </summary>
        /// <returns>Stream containing JPEG data</returns>
        private System.IO.Stream GetJpegStream()
        {
            // The decoder is picked by the blob's binary type and reads the in-memory copy.
            var fileStream = Scanning.Measurement.BlobSliceDecoderFactory.Create<Scanning.Measurement.IImageBlobSliceDecoder>(m_pictureStream, this.BinaryType);
            var jpgStream = fileStream.GetJPEGStream();
            return jpgStream;
        }
    }
}
