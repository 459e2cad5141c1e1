using System;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Interface for image data.
    /// </summary>
    public interface IImageData
    {
        /// <summary>
        /// Gets the external orientation.
        /// </summary>
        IExtOrientation Outer { get; }

        /// <summary>
        /// Gets the internal orientation.
        /// </summary>
        IIntOrientation Inner { get; }

        /// <summary>
        /// Gets the JpegStream.
        /// </summary>
        System.IO.Stream JpegStream { get; }

        /// <summary>
        /// Gets the name of the picture.
        /// </summary>
        string PictureName { get; }

        /// <summary>
        /// Index of the picture.
        /// </summary>
        int PictureIndex { get; }

        /// <summary>
        /// Gets whether the picture is HDR or not.
        /// </summary>
        bool IsHdr { get; }

        /// <summary>
        /// Gets the exposure time of the picture.
        /// </summary>
        TimeSpan ExposureTime { get; }
    }
}
