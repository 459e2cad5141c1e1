using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using System;
using System.Windows;
using Point = System.Windows.Point;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// ViewModel that handles the exposure settings
    /// </summary>
    public class CheckExposureVM : LiveImageVM
    {
        private readonly int _maxExposureCounter;
        public Action<TimeSpan> SliderChanged;
        private bool _newExposure;
        private bool _checkPassed;

        private byte[] _liveImageData;
        private double _rotDeg;

        /// <summary>
        /// The CheckExposure view allows user to set exposure times.
        /// </summary>
        /// <param name="context">The window which houses this viewModel.</param>
        /// <param name="cameraSetting">Camera Settings</param>
        /// <param name="whiteBalance">White balance</param>
        /// <param name="viewerSettings">Pass null for default settings.</param>
        public CheckExposureVM(IViewContext context, CameraSetting cameraSetting, ImageWhiteBalance whiteBalance, ImageViewerSettings viewerSettings = null)
            : base(context, cameraSetting, whiteBalance, viewerSettings)
        {
            _newExposure = false;
            var maxTime = ViewerSettings.ExternalCamera ? LiveImageVM.ExternalCameraMaxExposureTime : LiveImageVM.InternalCameraMaxExposureTime;
            _maxExposureCounter = (int)(maxTime.TotalMilliseconds * 1000);
        }

        /// <summary>
        /// Up/down buttons visible or not
        /// </summary>
        public override bool ShowUpDownButtons { get { return !ViewerSettings.ExternalCamera; } }

        /// <summary>
        /// Maximum slider value
        /// </summary>
        public int SliderMax
        {
            get { return 10000; }
        }
        /// <summary>
        /// Minimum slider value
        /// </summary>
        public int SliderMin
        {
            get { return CameraExposureTimeToLuminousity(TimeSpan.FromMilliseconds(1), 10000, _maxExposureCounter); }
        }

        /// <summary>
        /// Slider position for the exposure time
        /// </summary>
        public int SliderExposureTime
        {
            get { return CameraExposureTimeToLuminousity(ExposureTime, 10000, _maxExposureCounter); }
            set
            {
                _newExposure = true;

                var exposure = CameraLuminousityToExposureTime(value, 10000, _maxExposureCounter);
                if (exposure < 1000) { exposure = 1000; } //hardware limit
                CameraSetting = new CameraSetting(TimeSpan.FromMilliseconds(exposure / 1000.0), Control.ImageExposureType.Manual, CameraSetting.ImagingMode, CameraSetting.Face);

                if (SliderChanged != null) { SliderChanged(ExposureTime); }
                OnPropertyChanged("SliderExposureTime");
                OnPropertyChanged("IsManualExposure");
            }
        }

        /// <summary>
        /// Did the user hit the "continue" button and has the exposure value really changed
        /// </summary>
        public bool ValidNewExposure
        {
            get { return _newExposure && _checkPassed; }
        }

        /// <summary>
        /// User hit the okay button, finishing the exposure editing and saving the settings in the view model.
        /// </summary>
        public virtual void OnContinue()
        {
            _checkPassed = true;
            PanelStack.Pop();
        }

        /// <summary>
        /// Cancel changes.
        /// </summary>
        public virtual void OnCancel()
        {
            PanelStack.Pop();
        }

        /// <summary>
        /// Moves the camera to a given point on the live image.
        /// </summary>
        /// <param name="pickedPoint"></param>
        public override void OnDoubleClick(Point pickedPoint)
        {
            MoveCameraToPoint(pickedPoint);
        }

        /// <summary>
        /// Pushes the live image to the GUI.
        /// </summary>
        /// <param name="image">The live image</param>
        public void SetLiveData(byte[] image)
        {
            _liveImageData = image;
            OnPropertyChanged("LiveImageData");
        }

        public double RotDeg
        {
            get { return _rotDeg; }
            set { _rotDeg = value; }
        }

        /// <summary>
        /// Content of the LiveImageView
        /// </summary>
        public override object LiveImageData
        {
            get
            {
                return _liveImageData ?? base.LiveImageData;
            }
        }

        /// <summary>
        /// Returns true if the exposure can be set to automatic.
        /// </summary>
        public bool CanSetExposureAuto
        {
            get { return !ViewerSettings.ExternalCamera; }
        }

        /// <summary>
        /// Moving the window is always allowed
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        public override bool OnCanMoveWindow(string direction)
        {
            return true;
        }

        public override bool OnCanViewClick()
        {
            return ViewerSettings.ExternalCamera || LiveImage != null;
        }

        /// <summary>
        /// Is the current exposure time set to manual
        /// </summary>
        /// <returns></returns>
        public bool OnCanSetExposureAuto()
        {
            return CameraSetting.ExposureType == ImageExposureType.Manual;
        }

        /// <summary>
        /// Is the current exposure time set to manual
        /// </summary>
        public bool IsManualExposure
        {
            get { return CameraSetting.ExposureType == ImageExposureType.Manual; }
        }

        /// <summary>
        /// Set the current exposure setting to automatic
        /// </summary>
        public void OnSetExposureAuto()
        {
            CameraSetting = new CameraSetting(CameraSetting.ExposureTime,
                                                        Control.ImageExposureType.Automatic,
                                                        CameraSetting.ImagingMode,
                                                        CameraSetting.Face);
            _newExposure = true;
            _checkPassed = true;
            PanelStack.Pop();
        }

        public bool ShowFaceButton
        {
            get { return !ViewerSettings.ExternalCamera; }
        }
    }
}
