/*
 * Wraps and owns an IExtCameraInternal driver. Most members forward to it, the IImageContainer
 * overloads always throw NotSupportedException, and ExtCameraParams joins the driver's identity
 * with the calibration entries held by the kinematic module. The driver's CamChange is re-raised
 * as CameraChanged with this wrapper as sender, from the subscription in the constructor until
 * Dispose, which unsubscribes and then disposes the driver.
 */
using System;
using System.IO;
using System.Linq;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Hardware.ExtCam;

namespace Alrinor.Scanning.P20.ExtCam
{
    /// <summary>
    /// The external camera as the scan control sees it: the connected camera's driver plus whether its
    /// orientation is calibrated (a calibrated entry for its serial number in the kinematic module's
    /// external camera parameters). Pictures come as the camera's JPEG bytes.
    /// </summary>
    public class ExtCamera : IExtCamera
    {
        private readonly IExtCameraInternal _camera;
        private readonly IPointKinModule _kinModule;

        public ExtCamera(IExtCameraInternal camera, IPointKinModule kinModule)
        {
            _camera = camera;
            _kinModule = kinModule;
            // The driver keeps a reference to this wrapper through the handler until Dispose
            // removes it.
            _camera.CamChange += OnCamChange;
        }

        public event EventHandler<EventArgs> CameraChanged;

        public string DeviceName
        {
            get { return _camera.DeviceName; }
        }

        public string SerialNumber
        {
            get { return _camera.SerialNumber; }
        }

        public bool DoLiveImage
        {
            get { return _camera.DoLiveImage; }
        }

        public bool ManualMode
        {
            get { return _camera.ManualMode; }
        }

        public bool IsReady
        {
            get { return _camera.IsReady; }
        }

        public ExtCameraType CameraType
        {
            get { return _camera.CameraType; }
        }

        public byte[] TakePicture(CameraSetting camSettings)
        {
            return _camera.TakePicture(camSettings);
        }

        public IImageContainer CreateImageContainer(int Width, int Height)
        {
            throw new NotSupportedException("External camera pictures are taken as JPEG bytes (TakePicture(CameraSetting)).");
        }

        public void TakePicture(CameraSetting camSettings, IImageContainer imageContainer)
        {
            throw new NotSupportedException("External camera pictures are taken as JPEG bytes (TakePicture(CameraSetting)).");
        }

        public void StartReadLifeImage(Func<Stream, TimeSpan> callBack)
        {
            _camera.StartReadLifeImage(callBack);
        }

        public void StopReadLifeImage()
        {
            _camera.StopReadLifeImage();
        }

        public void SetExposure(CameraSetting cameraSetting)
        {
            _camera.SetExposure(cameraSetting);
        }

        public ExtCameraProperties ExtCameraParams()
        {
            // Read once so the value stored in SerialNumber is the one the calibration match uses.
            string serialNumber = _camera.SerialNumber;
            // IsCamOriCalib is true when any stored entry has this serial number and is flagged
            // calibrated; one calibrated entry among several with that serial suffices, and no
            // matching entry gives false.
            return new ExtCameraProperties
            {
                UserName = _camera.DeviceName,
                SerialNumber = serialNumber,
                IsCamOriCalib = _kinModule.ExtCamParams.Any(p => p.SerialNumber == serialNumber && p.IsCamOriCalib),
                ManualExposure = _camera.ManualMode
            };
        }

        private void OnCamChange(object sender, EventArgs e)
        {
            // Copied so an unsubscribe between the check and the call cannot leave a null
            // delegate.
            var handler = CameraChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public void Dispose()
        {
            // Unsubscribing first means a CamChange raised while the driver shuts down is not
            // forwarded.
            _camera.CamChange -= OnCamChange;
            _camera.Dispose();
        }
    }
}
