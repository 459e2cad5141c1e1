/*
 * Camera members shared by the application-facing and internal extension camera contracts:
 * capture, identity, exposure, live streaming and status flags.
 */
using System;
using System.IO;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.Hardware.ExtCam
{
    /// <summary>
    /// common functionality of the extension camera
    /// </summary>
    public interface IExtCameraBase : IDisposable
    {
        byte[] TakePicture(CameraSetting camSettings);

        string DeviceName { get; }

        string SerialNumber { get; }

        /// <summary>
        /// The callback takes a Stream and returns a TimeSpan; StopReadLifeImage is the matching
        /// stop call.
        /// </summary>
        void StartReadLifeImage(Func<Stream, TimeSpan> callBack);

        void StopReadLifeImage();

        void SetExposure(CameraSetting cameraSetting);

        bool DoLiveImage { get; }

        bool ManualMode { get; }

        bool IsReady { get; }

        ExtCameraType CameraType { get; }
    }
}
