using System;
using System.IO;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning
{
    public interface IImageContainer
    {
        /// <summary>
        /// Processes the captured image.
        /// </summary>
        void ProcessCapturedImage();

        /// <summary>
        /// Gets the processed data stream.
        /// </summary>
        Stream ProcessedDataStream { get; }

        /// <summary>
        /// Gets the time stamp begin.
        /// </summary>
        /// <value>The time stamp begin.</value>
        Int64 TimeStampBegin { get; }

        /// <summary>
        /// Gets the time stamp end.
        /// </summary>
        /// <value>The time stamp end.</value>
        Int64 TimeStampEnd { get; }

        /// <summary>
        /// Gets the center.
        /// </summary>
        /// <value>The center.</value>
        SensorDirection Center { get; }

        /// <summary>
        /// Gets the face.
        /// </summary>
        /// <value>The face.</value>
        Face Face { get; }

        /// <summary>
        /// Gets the height.
        /// </summary>
        /// <value>The height.</value>
        Int32 Height { get; }

        /// <summary>
        /// Gets the width.
        /// </summary>
        /// <value>The width.</value>
        Int32 Width { get; }

        /// <summary>
        /// Gets the exposure time.
        /// </summary>
        /// <value>The exposure time.</value>
        TimeSpan ExposureTime { get; }

        String Name { get; }

        /// <summary>
        /// Gets the tilt.
        /// </summary>
        /// <value>The tilt.</value>
        Tilt Tilt { get; }

        /// <summary>
        /// Gets the type of the image.
        /// </summary>
        /// <value>The type of the image.</value>
        ImageType ImageType { get; }

        /// <summary>
        /// Gets the index of the image.
        /// </summary>
        /// <value>The index of the image.</value>
        int ImageIndex { get; }

        /// <summary>
        /// Gets the gains.
        /// </summary>
        /// <value>The gains.</value>
        CameraGains Gains { get; }
    }
    /// <summary>
    /// Generic Image Container Interface with Fisheye Model
    /// </summary>
    public interface IImageContainerWithFisheyeModel : IImageContainer
    {
        /// <summary>
        /// VCamera model of the image
        /// </summary>
        VCamera VCamera { get; }

        /// <summary>
        /// R kin
        /// </summary>
        Matrix RKin { get; }

        /// <summary>
        /// Indicates if this image has been captured during camera calibration.
        /// </summary>
        bool IsCamOriCalib { get; }
    }

    /// <summary>
    /// Generic Image Container Interface with Pinhole Model.
    /// </summary>
    public interface IImageContainerWithPinholeModel : IImageContainer
    {
        /// <summary>
        /// Gets the pinhole camera.
        /// </summary>
        /// <value>The pinhole camera model</value>
        InteriorOrientation InternalOri { get; }

        /// <summary>
        /// Gets the external ori.
        /// </summary>
        /// <value>The external ori.</value>
        ExteriorOrientation ExternalOri { get; }
    }
}
