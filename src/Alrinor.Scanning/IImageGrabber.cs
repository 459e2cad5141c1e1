using System;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning
{
    /// <summary>
    /// gets images from the vector camera
    /// </summary>
    public interface IImageGrabber
    {
        /// <summary>
        /// gets the recommended number of image containers
        /// </summary>
        int RecommendedNumberOfImageContainers
        { get; }

        /// <summary>
        /// create an image container with a known width, height and compression 
        /// mode for use with CaptureImage
        /// </summary>
        /// <param name="compressed">jpeg or raw</param>
        /// <param name="hdrImage">Create a HDR image container (Uses RAW_12 format)</param>
        /// <param name="width">width</param>
        /// <param name="height">height</param>
        /// <returns>new image container</returns>
        /// <remarks>
        /// Aspect ratio is fixed to 4:3 no matter what w/h pair
        /// you specify.
        /// HDR format is not specified as a parameter anymore, if the feature HDR is activated then the HDR raw format is used for capture
        /// </remarks>
        IImageContainer CreateImageContainer(bool compressed, bool hdrImage, int width, int height);

        /// <summary>
        /// capture and image
        /// </summary>
        /// <param name="imageContainerContainer">image container to put image into</param>
        /// <param name="exposureTime">expsure time in 'ticks', note that
        /// a tick is 1/frequency of the CPU which will be in the GHz, not nanoseconds
        /// </param>
        /// <param name="maxNrOfRetries">in case of an error at capturing retries for the given number of retries</param>
        void CaptureImage(IImageContainer imageContainerContainer, TimeSpan exposureTime, int maxNrOfRetries = 5);

        /// <summary>
        /// starts transport recording to specified file
        /// </summary>
        /// <param name="fileName">log file to use</param>
        void StartLog(string fileName);

        /// <summary>
        /// stops transport recording
        /// </summary>
        void StopLog();

        /// <summary>
        /// event raised when two images have been successfully grabbed
        /// </summary>
        event EventHandler ImageAcquired;

        /// <summary>
        /// event raised when the state changes
        /// </summary>
        event EventHandler CameraStateChanged;

        /// <summary>
        /// Measure the color
        /// </summary>
        /// <returns>Returns for each channel (R, G, B) the respective maximum value (in case of 8 bit: [0..255])</returns>
        ColorStatistics MeasureColor(TimeSpan exposureTime, int fieldOfInterestInPixels);

        /// <summary>
        /// gets/sets the white balance to use for subsequent snap shots
        /// </summary>
        ImageWhiteBalance WhiteBalance { get; set; }

        #region Live Image

        /// <summary>
        /// Creates an image container for the Live Image View
        /// </summary>
        /// <returns>A new instance of a LiveImageContainer</returns>
        LiveImage CreateLiveImageContainer();

        /// <summary>
        /// Prepares the live image mode. You must call CancelLiveImageMode() after you are done with live images.
        /// You may only switch the vector camera to live imaging mode if there is no snapshot image or 
        /// scanning session in progress.
        /// </summary>
        /// <remarks>
        /// Prior to calling this method it is recommended to do the afterglow correction (AfterGlowCorrection.GenerateAfterGlowImages)
        /// to get the best out of the live images.  
        ///
        /// If the afterglow correction was not done, then it may happen that live image contrast 
        /// is out of dynamic range.</remarks>
        void PrepareLiveImageMode();

        /// <summary>
        /// retrieve a live image from vector camera. By 'live' means a sequence
        /// of live images.
        /// The image corresponds to the response of the Fabry-Perot filter
        /// which is located above the CCD
        /// All images are scaled to the same size and subject to the afterglow correction
        /// </summary>
        /// <param name="liveImageContainter">container for the image which
        /// also specifies the width (height is determined by width)</param>
        void CaptureLiveImage(LiveImage liveImageContainter);

        /// <summary>
        /// Cancels live image mode
        /// </summary>
        void CancelLiveImageMode();

        #endregion

        /// <summary>
        /// true if camera is available and ready to take pictures
        /// </summary>
        bool CameraInitialized { get; }

        /// <summary>
        /// Gets a value indicating whether the camera throws an exception when trying to take pictures/live images
        /// </summary>
        bool CameraFaulted { get; }

        /// <summary>
        /// Gets the camera gains.
        /// </summary>
        /// <value>
        /// The camera gains.
        /// </value>
        CameraGains CameraGains { get; }
    }
}
