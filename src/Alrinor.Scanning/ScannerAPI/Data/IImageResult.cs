using System;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Interface for image result data.
    /// </summary>
    public interface IImageResult
    {
        /// <summary>
        /// Gets the number of files.
        /// </summary>
        int NoOfFiles { get; }

        /// <summary>
        /// Gets the date and time of creation.
        /// </summary>
        DateTime CreationDate { get; }

        /// <summary>
        /// Indicates whether the compensator was used or not.
        /// </summary>
        bool Compensator { get; }

        /// <summary>
        /// Gets the delta horizontal angle.
        /// </summary>
        double DeltaAz { get; }

        /// <summary>
        /// Gets the delta vertical angle.
        /// </summary>
        double DeltaEl { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the project id.
        /// </summary>
        Guid ProjectId { get; }

        /// <summary>
        /// Gets the setup setup id.
        /// </summary>
        Guid ScanWorldId { get; }

        /// <summary>
        /// Gets the result id.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Gets the picture width.
        /// </summary>
        int PictureWidth { get; }

        /// <summary>
        /// Gets the picture height.
        /// </summary>
        int PictureHeight { get; }

        /// <summary>
        /// Gets the exposure time of the image.
        /// </summary>
        TimeSpan ExposureTime { get; }

        /// <summary>
        /// Indicates whether HDR imaging was used.
        /// </summary>
        bool HdrImaging { get; }

        /// <summary>
        /// Indicates whether an external camera was used.
        /// </summary>
        bool ExtCamera { get; }
    }
}
