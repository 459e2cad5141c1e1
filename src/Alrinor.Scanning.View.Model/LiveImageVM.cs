namespace Alrinor.Scanning.View.Model {
    using System;
    using System.Linq;
    using Alrinor.Scanning.Control;
    using System.Windows;
    using Alrinor.Scanning.Data;
    using Microsoft.Win32.SafeHandles;
    using System.Runtime.CompilerServices;
    using System.Diagnostics;
    using Point = System.Windows.Point;



    /// <summary>
    /// Base class for a compiled Live Image.
    /// </summary>
    public abstract class LiveImageVM : ViewModelBase {


        /// <summary>
        /// Mathematical constants used by the CameraLuminosityToExposureTime and CameraExposureTimeToLuminousity methods
        /// </summary>
        private static readonly double CorrespondingLinIsTo100 = Math.Exp(2.5 * Math.Log(100));
        private static readonly double lin_100_eq_RangeFactor = CorrespondingLinIsTo100 / 100;


        #region constructor/destructor
        /// <summary>
        /// Initializes a new instance of the LiveImageVM class.
        /// </summary>
        /// <param name="context">Application's main object instance</param>
        /// <param name="cameraSetting">Initial camera settings</param>
        /// <param name="whiteBalance">Initial white balance settings</param>
        /// <param name="viewerSettings">Additional settings</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected LiveImageVM(IViewContext context, CameraSetting cameraSetting, ImageWhiteBalance whiteBalance,
                              ImageViewerSettings viewerSettings = null)
            : base(context) {
            CameraSetting = cameraSetting;
            WhiteBalance = whiteBalance;
            ViewerSettings = viewerSettings ?? new ImageViewerSettings();

            if(ViewerSettings.InitialDirection != null) {
                ScanControl.MoveCamera(ViewerSettings.InitialDirection, CameraSetting.Face);
            } else if(ViewerSettings.ParkOnPop) {
                Controller_MoveCameraToZero();
            }

            FetchImage = new AsyncFunc<long, int, int, ImageWhiteBalance, LiveImage>(Task_FetchImage,
                                                                                     RenderImage, HandleException) {
                Policy = PendingCallPolicy.OnePendingCallWithOverwrite,
                ThreadInvoker = null
            };

            EnableUpdateLiveImage = ViewerSettings.UpdateLiveImage;
        }
        #endregion


        #region protected members
        /// <summary>
        /// Settings for the viewer.
        /// </summary>
        protected readonly ImageViewerSettings ViewerSettings;
        #endregion
        #region private members
        private bool _isLaserPointerOnWhilePut;
        #endregion
        #region properties

        private bool _enableUpdateLiveImage;

        /// <summary>
        /// Some overview screens use lower quality pictures but requires faster rendering when an update occurs
        /// Instead of relying on the panel change behaviour to enable and disable the update, we have introduced this property
        /// </summary>
        protected bool EnableUpdateLiveImage {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _enableUpdateLiveImage; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set {
                if(value == _enableUpdateLiveImage) {
                    return;
                }
                _enableUpdateLiveImage = value;
                if(_enableUpdateLiveImage) {
                    RequestLiveImage();
                }
            }
        }


        /// <summary>
        /// CollsionDialog shows the Up/Down buttons in camera view window.
        /// But configuration dialog doesn't.
        /// </summary>
        public virtual bool ShowUpDownButtons {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return true; }
        }

        #region CanMoveWindow
        private bool _canMoveWindow = true;
        /// <summary>
        /// Indicate that whether current window can be moved to other orientation.
        /// Because of drifting problem with ultraloweye microscope, after camera moved to another orderination after 30s, we should stop moving camera.  
        /// </summary>
        public bool CanMoveWindow {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _canMoveWindow; }
            set {
                if(value == _canMoveWindow) {
                    return;
                }
                _canMoveWindow = value;
                OnPropertyChanged("CanMoveWindow");
            }
        }
        #endregion CanMoveWindow

        #region CanPick
        private bool _canPick = true;
        /// <summary>
        /// Must wait for checkexposure being idle, then pick. This command only for checkexposure window. if the window is palsLab in window, always set it true.
        /// </summary>
        public bool CanPick {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _canPick; }
            set {
                if(value == _canPick) {
                    return;
                }
                _canPick = value;
                OnPropertyChanged("CanPick");
            }
        }
        #endregion CanPick

        #region CanNavigate
        private bool _canNavigate = true;
        /// <summary>
        /// After move orientation by clicking the camera window, we need to move back to original orientation. This period is forbidden to navigate.
        /// </summary>
        public bool CanNavigate {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _canNavigate; }
            set {
                if(value == _canNavigate) {
                    return;
                }
                _canNavigate = value;
                OnPropertyChanged("CanNavigate");
            }
        }
        #endregion CanNavigate
        #endregion

        #region Override
        /// <summary>
        /// Override OnPushPanel event for plsLab. Trun off the picking laser and remember its state.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override void OnPushPanel() {
            if(ScanControl.IsLaserPointerActive()) {
                _isLaserPointerOnWhilePut = true;
                ScanControl.LaserPointer(false);
            }
            base.OnPushPanel();
        }

        /// <summary>
        /// Override OnPopPanel event for plsLab. Trun on the Laser if it was on when opening PLsLab and park the stage.
        /// </summary>
        /// <param name="refusePopping"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override void OnPopPanel(ref bool refusePopping) {
            if(ViewerSettings.ParkOnPop) {
                ScanControl.MoveToHome(true);
                if(_isLaserPointerOnWhilePut) {
                    ScanControl.LaserPointer(true);
                    _isLaserPointerOnWhilePut = false;
                }
            }

            EnableUpdateLiveImage = false;
            MovingWindow = false;

            base.OnPopPanel(ref refusePopping);
        }

        #endregion Override

        #region livemage .Net4.0 asynchronous
        private AsyncFunc<long, int, int, ImageWhiteBalance, LiveImage> FetchImage;

        /// <summary>
        /// Make and asynchronous liveimage request to AxisExposure
        /// 
        /// This function sends a new request to the asynchronous imaging task.
        /// Note that this is not the only mechanism that can trigger the imaging task.
        /// The imaging task will automatically send a new image request once the image has been rendered if the current LiveImage is older than the asynchronous request (LiveImage.TimeStamp).
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void RequestLiveImage() {
            FetchImage.Call(LiveImage == null ? 0 : LiveImage.TimeStamp, (int)(ExposureTime.Ticks / 10), ZoomFactor,
                WhiteBalance);
        }
        /// <summary>
        /// This handles the async call of the controller MoveCamerToZero method.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void Controller_MoveCameraToZero() {
            var action = new AsyncAction(() => ScanControl.MoveCamera(0.0, CameraSetting.Face), null, null);
            action.Call();
        }

        /// <summary>
        /// Private LiveImage setter 
        /// OnPropertyChanged("LiveImage") causes the UI to re-read the Image property of this object
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void RenderImage(LiveImage value) {
            if(EnableUpdateLiveImage) {
                if(value != null) {
                    LiveImage = value;
                }
                RequestLiveImage();
            }
        }


        /// <summary>
        /// Asynchronous liveimage Backgorund Task
        /// requests a new image from the Controller
        /// 
        /// Note: this function RUNS IN THE BACKGROUND
        /// </summary>
        private LiveImage Task_FetchImage(long lastKnownImage, int exposure, int zoom, ImageWhiteBalance whiteBalance) {
            return ScanControl.GetLiveImage(lastKnownImage, exposure, zoom, whiteBalance);
        }
        private void HandleException(Exception exc) {
            Tracer.TraceEvent(TraceEventType.Warning, 0, "CCAM Error: LiveImage Error true -> crash follows");
            PanelStack.Pop();
            MessageBoxOk("Warning", "Capture live image failed. \nPlease try to restart live image", MessageBoxImage.Warning);
        }
        #endregion livemage .Net4.0 asynchronous

        #region Driven LiveImage

        #region liveImage driven property
        private LiveImage _liveImage;
        /// <summary>
        /// Gets or sets the live image.
        /// </summary>
        /// <value>"Live" image.</value>
        public LiveImage LiveImage {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _liveImage; }
            private set {
                if(_liveImage != null && value != null && _liveImage.TimeStamp == value.TimeStamp) {
                    // Ignore it this is the same image as we have.
                    return;
                }
                _liveImage = value;

                OnPropertyChanged("Angle");
                OnPropertyChanged("LiveImage");
                OnPropertyChanged("LiveImageData");
                OnPropertyChanged("ZoomFactor");
                OnPropertyChanged("CanSwitchFace");

                var time = DateTime.Now;
                _liveImageTime = time;
            }
        }

        /// <summary>
        /// returns LiveImage.Data
        /// can be overridden when more specialized data is needed (i.e. in CheckExposureVM)
        /// </summary>
        public virtual object LiveImageData {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return (LiveImage == null) ? (null) : (LiveImage.Data); }
        }

        private DateTime _liveImageTime = DateTime.Now;

        #endregion
        #endregion

        #region new LiveImageVM Controller

        /// <summary>
        /// Converts x in the range [0, cameraMaxExposureTime] to y in [0, maxInput] non-linearly such that
        ///  f(0) = 0,  f(cameraMaxExposureTime) = maxInput.  Also f'(_) >= 0    and f''(_) >= 0
        /// </summary>
        public double IntToLog(double input, double  maxIn, double maxOut, bool revert) {
            if(revert) {
                double result = input / maxOut;
                result = LogTo100(result * 100, true) / 100;
                result = result * maxIn;
                return result;
            } else {
                double result = input / maxIn;
                result = LogTo100(result * 100, false) / 100;
                result = result * maxOut;
                return result;
            }
        }


        /// <summary>
        /// This provide small values to high output range
        /// The reverse provides high values to low output range
        /// </summary>
        /// <param name="value">[0, 100]</param>
        /// <param name="revert">Revert the direction of this succession(Input becomes Output and vice versa)</param>
        /// <returns>[0, 100]</returns>
        private double LogTo100(double value, bool revert) {
            if(revert) {
                return Math.Exp(Math.Log(value * lin_100_eq_RangeFactor) / 2.50);
            } else {
                return Math.Exp(Math.Log(value) * 2.50) / lin_100_eq_RangeFactor;
            }
        }


        private double LinearCalibrationFunction(double value, bool revert) {
            int numberOfCalibrationPoints = 14;
            double[] linX = new double[] { 0.00, 1, 2, 3, 4, 6, 9, 13, 18, 25, 35, 50, 71, 100 };
            double[] lin200 = new double[] { 0.00, 0.047233, 0.096696, 0.148496, 0.202743, 0.319044, 0.514917, 0.822056, 1.294974, 2.170154, 4.029357, 9.049876, 25.489159, 100 };

            if(revert) {
                if(value < lin200[0]) {//pretty much an edge case
                    return linX[0];
                }
                for(int i = 1; i < numberOfCalibrationPoints; i++) {
                    if(value < lin200[i]) {
                        //change the exp value into the lin value with the linear function between both calibration points
                        double factor = (linX[i] - linX[i - 1]) / (lin200[i] - lin200[i - 1]);
                        return factor * (value - lin200[i - 1]) + linX[i - 1];
                    }
                }
                return linX[numberOfCalibrationPoints - 1];
            } else {
                if(value < linX[0]) {//pretty much an edge case
                    return lin200[0];
                }
                for(int i = 1; i < numberOfCalibrationPoints; i++) {
                    if(value < linX[i]) {
                        //change the exp value into the lin value with the linear function between both calibration points
                        double factor = (lin200[i] - lin200[i - 1]) / (linX[i] - linX[i - 1]);
                        return factor * (value - linX[i - 1]) + lin200[i - 1];
                    }
                }
                return lin200[numberOfCalibrationPoints - 1];
            }
        }


        /// <summary>
        /// Convert a camera luminosity value into an exposure time value
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected int CameraLuminousityToExposureTime(int luminousity, double maxInput, double cameraMaxExposureTime) {
            return (int)Math.Round(IntToLog(luminousity, maxInput, cameraMaxExposureTime, false));
        }


        /// <summary>
        /// Convert an exposure time value into a camera luminosity value
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected int CameraExposureTimeToLuminousity(TimeSpan expExposureTime, double maxInput, double cameraMaxExposureTime) {
            return (int)Math.Round(IntToLog(expExposureTime.TotalMilliseconds * 1000, maxInput, cameraMaxExposureTime, true));
        }



        #endregion new LiveImageVM Controller

        #region camera driven properties

        #region CameraSetting

        private CameraSetting _cameraSetting;
        /// <summary>
        /// Gets or sets the camera setting - what camera and whether this is face I or face II.
        /// </summary>
        /// <value>Camera setting.</value>
        public CameraSetting CameraSetting {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _cameraSetting; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set {
                _cameraSetting = value;
                OnPropertyChanged("IsFaceI");
                OnPropertyChanged("CameraSetting");
            }
        }
        #endregion

        #region exposure driven properties

        /// <summary>
        /// Duration (in seconds) of image acquisition. 
        /// </summary>
        public TimeSpan ExposureTime {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                var cs = CameraSetting;

                //return 0 where in luminosity mode
                return cs.ExposureType == ImageExposureType.Automatic ?
                    TimeSpan.Zero : CameraSetting.ExposureTime;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set {
                var cs = CameraSetting;
                if(cs.ExposureTime == value) {
                    return;
                }
                CameraSetting = CameraSetting.SetTime(value);
                OnPropertyChanged("ExposureTime");
            }
        }
        #endregion
        #region WhiteBalance 

        /// <summary>
        /// Current Color Balance
        /// </summary>
        private ImageWhiteBalance _colorBalance;
        public virtual ImageWhiteBalance WhiteBalance {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _colorBalance; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set {
                if(_colorBalance == value) {
                    return;
                }
                _colorBalance = value;
                OnPropertyChanged("WhiteBalance");
            }
        }
        #endregion

        #region ExposureType
        /// <summary>
        /// Gets how the camera is adjusted (exposure time or luminosity).
        /// </summary>
        public ImageExposureType ExposureType {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return CameraSetting.ExposureType; }
        }
        #endregion ExposureType


        #region ZoomFactor 
        /// <summary>
        /// The Zoomfactor is represented by a nonnegative discrete integer.
        ///     0       ->      no enlarging, live image and fences display at natural size
        ///     odd     ->      X*4 magnification, where X = (ZoomFactor+1)/4 --> 1, 2, 3 ...
        ///     even    ->      1.666 X*4 magnification, where X = ZoomFactor/6 --> 0.333, 1, 1.666, 2.43 ...
        /// </summary>
        private int _zoomFactor = 1;
        public int ZoomFactor {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _zoomFactor; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set {
                if(_zoomFactor == value) {
                    return;
                }
                _zoomFactor = value;
                OnPropertyChanged("ZoomFactor");
            }
        }
        #endregion
        #endregion camera driven properties

        #region scanning parameters
        #region Mode
        /// <summary>
        /// Fence learn mode
        /// </summary>
        public bool FenceMode {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return ViewerMode == ViewerMode.Fence; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { ViewerMode = (value ? ViewerMode.Fence : ViewerMode.None); }
        }

        /// <summary>
        /// Fence large learn mode
        /// The computed path runs alone or in proximity to the farthest outside edge.
        /// That is, a 5th outer ring of learn points is computed and added to the scan tree
        /// </summary>
        public bool LargeFenceMode {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return ViewerMode == ViewerMode.LargeFence; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { ViewerMode = (value ? ViewerMode.LargeFence : ViewerMode.None); }
        }

        /// <summary>
        /// Move Center scanning mode.
        /// </summary>
        public bool MoveCenterMode {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return ViewerMode == ViewerMode.MoveCenter; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { ViewerMode = (value ? ViewerMode.MoveCenter : ViewerMode.None); }
        }

        /// <summary>
        /// Pick target mode.
        /// </summary>
        public bool PickTargetMode {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return ViewerMode == ViewerMode.PickTarget; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { ViewerMode = (value ? ViewerMode.PickTarget : ViewerMode.None); }
        }

        /// <summary>
        /// Gets or sets viewer operation mode.
        /// </summary>
        public virtual ViewerMode ViewerMode {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _viewerMode; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set {
                if(_viewerMode == value)
                    return;

                if(MovingWindow) {
                    ScanControl.StopRotate();
                    MovingWindow = false;
                }
                _viewerMode = value;

                // Updating the fence or selecting a PickTarget stops the background update.
                EnableUpdateLiveImage = _viewerMode != ViewerMode.Fence && _viewerMode != ViewerMode.PickTarget;

                OnPropertyChanged("ViewerMode");
                OnPropertyChanged("MoveCenterMode");
                OnPropertyChanged("FenceMode");
                OnPropertyChanged("LargeFenceMode");
                OnPropertyChanged("PickTargetMode");
                OnPropertyChanged("CanSwitchFace");
            }
        }
        private ViewerMode _viewerMode;

        #region PickedPoint 
        private Point? _pickedPoint;
        public Point? PickedPoint {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _pickedPoint; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set {
                if(_pickedPoint == value) {
                    return;
                }
                _pickedPoint = value;
                OnPropertyChanged("PickedPoint");
            }
        }

        Point? _DisplayPoint;
        /// <summary>
        /// Last point on the screen
        /// </summary>
        public Point? DisplayPoint {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _DisplayPoint; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set {
                if(_DisplayPoint == value) {
                    return;
                }
                _DisplayPoint = value;
                OnPropertyChanged("DisplayPoint");
            }
        }
        #endregion
        #endregion Mode

        #region FenceWindow
        private Rect? _fenceWindow;
        /// <summary>
        /// Gets or sets fence window.
        /// </summary>
        /// <value>FenceWindow.</value>
        public Rect? FenceWindow {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _fenceWindow; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set {
                if(_fenceWindow == value) {
                    return;
                }
                _fenceWindow = value;
                OnPropertyChanged("FenceWindow");
            }
        }
        #endregion
        #endregion scanning parameters


        #region Command

        #region OnViewClick
        /// <summary>
        /// Called when the view is clicked.
        /// </summary>
        /// <param name="info">Mouse click information.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual void OnViewClick(Point info) {
            if(MovingWindow) {
                MovingWindow_Stop();
                return;
            }
            if(MoveCenterMode == false)
                return;
            MoveCameraToPoint(info);
        }

        /// <summary>
        /// Moves the camera to new point.
        /// </summary>
        /// <param name="newCenter">Where to move the camera to.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected void MoveCameraToPoint(Point newCenter) {
            if(LiveImage == null || LiveImage.Center == null) {
                return;
            }
            var newDirection = ScanControl.PixelToCameraDirection(LiveImage.Center, LiveImage.Face, LiveImage.RotationAngle, LiveImage.Zoom,
                                                                    newCenter.X, newCenter.Y);
            ScanControl.MoveCamera(newDirection, CameraSetting.Face);
        }
        #endregion OnViewClick

        #region OnDoubleClick
        /// <summary>
        /// Called when user double-clicked the image.
        /// </summary>
        /// <param name="info">user click information</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual void OnDoubleClick(Point info) {
        }
        #endregion OnDoubleClick

        #region OnCanDoubleClick
        /// <summary>
        /// Indicate whether user can double click image or not.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual bool OnCanDoubleClick() {
            return LiveImage != null && !MovingWindow && ViewerMode == ViewerMode.None;
        }
        #endregion OnCanDoubleClick

        #region OnCanViewClick
        /// <summary>
        /// Indicate whether user can click on the image or not. 
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual bool OnCanViewClick() {
            return LiveImage != null;
        }
        #endregion OnCanViewClick


        #region OnZoomAll
        /// <summary>
        /// Fits the whole image of the object in the window along horizontal AND vertical axes
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnZoomAll() {
            if(!OnCanZoomAll()) {
                return;
            }

            if(FenceMode) {
                FenceMode = false;
            }

            if(PickTargetMode) {
                PickTargetMode = false;
            }

            ZoomFactor = 1;
        }
        /// <summary>
        /// Indicate whether command OnZoomAll can be executed
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual bool OnCanZoomAll() {
            return LiveImage != null && ZoomFactor != 1 && ZoomFactor == LiveImage.Zoom;
        }
        #endregion OnZoomAll

        #region OnZoomIn
        /// <summary>
        /// Increase current zoom factor
        /// If current zoom is odd -> zoom = 4X , where X>=1    ->  increases X
        /// If current zoom is even -> zoom = 4*5/3  X, where X>=0.333  -> increases X
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnZoomIn() {
            if(!OnCanZoomIn()) {
                return;
            }
            if(FenceMode) {
                FenceMode = false;
            }

            if(PickTargetMode) {
                PickTargetMode = false;
            }
            //Switch between the two types of zoom modes; add up to one unit
            ZoomFactor = ZoomFactor + 3;
        }
        /// <summary>
        /// Indicate whether command OnZoomIn can be executed
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual bool OnCanZoomIn() {
            return LiveImage != null && ZoomFactor < 16 && ZoomFactor == LiveImage.Zoom;
        }
        #endregion OnZoomIn

        #region OnZoomOut
        /// <summary>
        /// Decrease current zoom factor
        /// If current zoom is odd -> zoom = 4X , where X>=1    ->  decreases X
        /// If current zoom is even -> zoom = 4*5/3  X, where X>=0.333  -> decreases X
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnZoomOut() {
            if(!OnCanZoomOut()) {
                return;
            }
            if(FenceMode) {
                FenceMode = false;
            }
            if(PickTargetMode) {
                PickTargetMode = false;
            }
            ZoomFactor = ZoomFactor - 3;
        }
        /// <summary>
        /// Indicate whether command OnZoomOut can be executed
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual bool OnCanZoomOut() {
            return LiveImage != null && ZoomFactor > 1 && ZoomFactor == LiveImage.Zoom;
        }
        #endregion OnZoomOut


        #region OnMoveWindow
        #region MovingWindow
        private bool _movingWindow = false;
        public bool MovingWindow {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _movingWindow; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set {
                if(value == _movingWindow) {
                    return;
                }
                MovingWindow_Stop();
                ViewerMode = ViewerMode.None;
                _movingWindow = value;
                OnPropertyChanged("MovingWindow");
                OnPropertyChanged("CanSwitchFace");
            }
        }
        #endregion MovingWindow

        #region MovingLeft
        private bool _movingLeft = false;
        public bool MovingLeft {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _movingLeft; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set {
                if(value == _movingLeft) {
                    return;
                }
                _movingLeft = value;
                OnPropertyChanged("MovingLeft");
                OnPropertyChanged("BackgroundLeft");
            }
        }
        #endregion MovingLeft

        #region MovingRight
        private bool _movingRight = false;
        public bool MovingRight {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _movingRight; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set {
                if(value == _movingRight) {
                    return;
                }
                _movingRight = value;
                OnPropertyChanged("MovingRight");
                OnPropertyChanged("BackgroundRight");
            }
        }
        #endregion MovingRight

        #region MovingUp
        private bool _movingUp = false;
        public bool MovingUp {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _movingUp; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set {
                if(value == _movingUp) {
                    return;
                }
                _movingUp = value;
                OnPropertyChanged("MovingUp");
                OnPropertyChanged("BackgroundUp");
            }
        }
        #endregion MovingUp

        #region MovingDown
        private bool _movingDown = false;
        public bool MovingDown {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _movingDown; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set {
                if(value == _movingDown) {
                    return;
                }
                _movingDown = value;
                OnPropertyChanged("MovingDown");
                OnPropertyChanged("BackgroundDown");
            }
        }
        #endregion MovingDown

        #region BackgroundUp
        public string BackgroundUp {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                if(!_movingUp) {
                    return "#EEEEEEEE";
                }
                return "#EE00AAAA";
            }
        }
        #endregion BackgroundUp

        #region BackgroundDown
        public string BackgroundDown {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                if(!_movingDown) {
                    return "#EEEEEEEE";
                }
                return "#EE00AAAA";
            }
        }
        #endregion BackgroundDown

        #region BackgroundLeft
        public string BackgroundLeft {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                if(!_movingLeft) {
                    return "#EEEEEEEE";
                }
                return "#EE00AAAA";
            }
        }
        #endregion BackgroundLeft

        #region BackgroundRight
        public string BackgroundRight {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                if(!_movingRight) {
                    return "#EEEEEEEE";
                }
                return "#EE00AAAA";
            }
        }
        #endregion BackgroundRight

        #region private methods

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void MovingWindow_Stop() {
            ScanControl.StopRotate();
            MovingDown = false;
            MovingLeft = false;
            MovingRight = false;
            MovingUp = false;
        }
        #endregion private methods


        /// <summary>
        /// Called when user clicked one navigate button.
        /// </summary>
        /// <param name="direction">user command information.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnMoveWindow(string direction) {
            double AzVelocity = 0, ElVelocity = 0;
            switch(direction) {
                case "left":
                    MovingLeft = !MovingLeft;
                    MovingRight = false;
                    break;

                case "right":
                    MovingRight = !MovingRight;
                    MovingLeft = false;
                    break;

                case "up":
                    MovingUp = !MovingUp;
                    MovingDown = false;
                    break;

                case "down":
                    MovingDown = !MovingDown;
                    MovingUp = false;
                    break;

                default:
                    break;
            }
            AzVelocity = MovingUp ? (LiveImage.Face == Face.Face1 ? 0.2 : -0.2) : MovingDown ? (LiveImage.Face == Face.Face1 ? -0.2 : 0.2) : 0.0;
            ElVelocity = MovingLeft ? -0.2 : MovingRight ? 0.2 : 0.0;
            ScanControl.Rotate(ElVelocity, AzVelocity);
        }


        /// <summary>
        /// Indicate whether user can switch the rotation direction of stage 
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual bool OnCanMoveWindow(string direction) {
            return LiveImage != null;
        }
        #endregion OnMoveWindow

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool OnCanCheckExposure() {
            return (ScannerState.CheckFlagAndNoError(ScanControlState.Idle | ScanControlState.CameraInitialized));
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnCheckExposure() {
            try {
                if(!OnCanCheckExposure()) {
                    return;
                }

                var panelVM = new CheckExposureVM(Context, CameraSetting, WhiteBalance, new ImageViewerSettings() { ParkOnPop = false });

                EnableUpdateLiveImage = false;
                PanelStack.Push(panelVM, () => {
                    if(panelVM.ValidNewExposure) {
                        CameraSetting = panelVM.CameraSetting;
                        DefaultScanParameters.CameraSettingInternal = panelVM.CameraSetting;
                        Context.SaveConfiguration();
                    }
                    EnableUpdateLiveImage = true;
                });
            } catch(Exception ex) {
                TraceException(ex);
                throw;
            }
        }

        #region face I or II
        /// <summary>
        /// Gets or sets a whether the orientation is I or II.
        /// </summary>
        public bool IsFaceI {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return (CameraSetting.Face != Face.Face2); }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set {
                var face = value ? Face.Face1 : Face.Face2;
                if(CameraSetting.Face == face) {
                    return;
                }
                ChangFace_nomality(face);
                OnPropertyChanged("IsFaceI");
            }
        }

        public bool CanSwitchFace {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get {
                return LiveImage != null && !MovingWindow && !PickTargetMode && ViewerMode != ViewerMode.Fence && ViewerMode != ViewerMode.MoveCenter;
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void ChangFace_nomality(Face face) {
            if(LiveImage == null || LiveImage.Center == null) {
                return;
            }
            CameraSetting = CameraSetting.SetFace(face);

            var cs = DefaultScanParameters.CameraSettingInternal.SetFace(face);
            DefaultScanParameters.CameraSettingInternal = cs;
            Context.SaveConfiguration();

            var newDirection = new Direction(LiveImage.Center.Az + Math.PI, LiveImage.Center.El);
            ScanControl.MoveCamera(newDirection, CameraSetting.Face);
        }
        #endregion
        #endregion Command

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override void OnPanelTurnedInvisible() {
            EnableUpdateLiveImage = false;
            base.OnPanelTurnedInvisible();
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override void OnPanelTurnedVisible() {
            EnableUpdateLiveImage = true;
            if(FenceMode) {
                FenceMode = false;
            }
            base.OnPanelTurnedVisible();
        }

        public static readonly TimeSpan InternalCameraMaxExposureTime = TimeSpan.FromSeconds(.8);
        public static readonly TimeSpan ExternalCameraMaxExposureTime = TimeSpan.FromSeconds(30);

    }
}
