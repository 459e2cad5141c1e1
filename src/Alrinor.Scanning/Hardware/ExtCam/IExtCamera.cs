/*
 * Application-facing extension camera contract: adds container-based capture, parameter readout
 * and a change event to the base members.
 */
using System;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.Hardware.ExtCam
{
    /// <summary>
    /// extension camera as used by the application
    /// </summary>
    public interface IExtCamera : IExtCameraBase, IDisposable
    {
        IImageContainer CreateImageContainer(int Width, int Height);

        /// <summary>
        /// Fills the supplied container rather than returning bytes.
        /// </summary>
        void TakePicture(CameraSetting camSettings, IImageContainer imageContainer);

        ExtCameraProperties ExtCameraParams();

        event EventHandler<EventArgs> CameraChanged;
    }
}
