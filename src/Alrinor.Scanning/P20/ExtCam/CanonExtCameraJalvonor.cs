/*
 * Plain stand-in for the driver of the external camera (a DSLR reached over USB through the camera
 * maker's SDK on the scanner). No camera SDK and no camera exist here: the stand-in reports no camera
 * connected (IsReady false, Install false), and taking a picture or a live image fails with a
 * message saying so.
 */
using System;
using System.IO;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Hardware.ExtCam;

namespace Alrinor.Scanning.P20.ExtCam
{
    public class CanonExtCameraJalvonor : IExtCameraInternal
    {
        public string DeviceName
        {
            get { return string.Empty; }
        }

        public string SerialNumber
        {
            get { return string.Empty; }
        }

        public bool DoLiveImage
        {
            get { return false; }
        }

        public bool ManualMode
        {
            get { return false; }
        }

        public bool IsReady
        {
            get { return false; }
        }

        public ExtCameraType CameraType
        {
            get { return ExtCameraType.Unknown; }
        }

        public event EventHandler CamChange
        {
            add { }
            remove { }
        }

        public bool Install()
        {
            return false;
        }

        public byte[] TakePicture(CameraSetting camSettings)
        {
            throw NoCamera();
        }

        public void StartReadLifeImage(Func<Stream, TimeSpan> callBack)
        {
            throw NoCamera();
        }

        public void StopReadLifeImage()
        {
        }

        public void SetExposure(CameraSetting cameraSetting)
        {
            throw NoCamera();
        }

        public void Dispose()
        {
        }

        private static Exception NoCamera()
        {
            return new InvalidOperationException("No external camera is connected: the external camera driver exists only on the scanner.");
        }
    }
}
