using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Class for setting the scan FoV via the eyepiece camera
    /// </summary>
    public class DefineHorizontalFoVFromCameraVM : LiveImageVM
    {
        #region Members

        /// <summary>
        /// The Setup timer
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// The Setup, is valid during the Lifetime of this VM
        /// </summary>
        private readonly Setup _stationSetup;

        /// <summary>
        /// Azimuth to the current camera direction, also updated by a timer
        /// </summary>
        private double _currentCameraAzimuth;

        /// <summary>
        /// Async update of current camera azimuth
        /// </summary>
        private readonly AsyncFunc<double> _updateAsync;

        #endregion Members

        #region Left

        private double _left;

        /// <summary>
        /// Gets or sets the value of the left slider.
        /// </summary>
        /// <value>The left.</value>
        public double Left
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _left; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Math.Abs(_left - value) < 0.00001)
                    return;

                _left = value;
                OnPropertyChanged("Left");
            }
        }
        #endregion Left

        #region Right

        private double _right;

        /// <summary>
        /// Gets or sets the value of the right slider.
        /// </summary>
        /// <value>The right.</value>
        public double Right
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _right; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Math.Abs(_right - value) < 0.00001)
                    return;

                _right = value;
                OnPropertyChanged("Right");
            }
        }

        #endregion Right

        #region LockLeft

        private bool _lockLeft;

        /// <summary>
        /// Gets or sets a value indicating whether the value of the left slider is locked.
        /// </summary>
        /// <value><c>true</c> if the value of the left slider is locked; otherwise, <c>false</c>.</value>
        public bool LockLeft
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _lockLeft; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_lockLeft == value)
                    return;

                _lockLeft = value;
                OnPropertyChanged("LockLeft");
            }
        }

        #endregion LockLeft

        #region LockRight

        private bool _lockRight;

        /// <summary>
        /// Gets or sets a value indicating whether the value of the right slider is locked.
        /// </summary>
        /// <value><c>true</c> if the value of the right slider is locked; otherwise, <c>false</c>.</value>
        public bool LockRight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _lockRight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_lockRight == value)
                    return;

                _lockRight = value;
                OnPropertyChanged("LockRight");
            }
        }

        #endregion LockRight

        #region Canceled

        private bool _canceled;

        /// <summary>
        /// Gets or sets a value indicating whether the dialogue was canceled.
        /// </summary>
        /// <value><c>true</c> if the dialog was canceled; otherwise, <c>false</c>.</value>
        public bool Canceled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _canceled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _canceled = value; }
        }
        #endregion Canceled

        #region C'tor

        /// <summary>
        /// Initializes a new instance of the <see cref="DefineHorizontalFoVFromCameraVM"/> class.
        /// </summary>
        /// <param name="context">The view model context.</param>
        /// <param name="cameraSetting">The camera settings.</param>
        /// <param name="whiteBalance">The white balance.</param>
        /// <param name="viewerSettings">The viewer settings.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DefineHorizontalFoVFromCameraVM(IViewContext context, CameraSetting cameraSetting, ImageWhiteBalance whiteBalance, ImageViewerSettings viewerSettings = null)
            : base(context, cameraSetting, whiteBalance, viewerSettings)
        {
            _stationSetup = ScanControl.GetCurrentSetup();

            // Only one call
            _updateAsync = new AsyncFunc<double>(() =>
            {
                Tuple<Direction, Face> directionAndFace = ScanControl.GetCurrentCameraDirection();

                if (directionAndFace == null)
                    return double.NaN;

                // Get current camera direction and convert to the sensor system
                var camDir = directionAndFace.Item1;
                var face = directionAndFace.Item2;
                SensorDirection sd = _stationSetup.Transform(camDir);

                // The azimuth of the sight line is contained in the sensor direction y
                var setup = new Setup(null, SetupMethod.Standard, _stationSetup.StationPoint, null, null, null, 0, _stationSetup.Orientation, 0, 0, null);

                var instrumentDir = setup.Transform(sd);
                return instrumentDir.Az;
            }, (direction) =>
            {
                // No camera direction available, keep the current values
                if (double.IsNaN(direction))
                    return;

                // Refresh property only on changes
                if (Math.Abs(_currentCameraAzimuth - direction) < 0.00001)
                    return;

                _currentCameraAzimuth = direction;

                if (!LockLeft)
                    Left = _currentCameraAzimuth;
                if (!LockRight)
                    Right = _currentCameraAzimuth;

            }, null);
            _updateAsync.Policy = PendingCallPolicy.OnePendingCallWithOverwrite;

            // Setup timer
            _timer = new Timer(delegate (object state)
            {
                // async update of this value (see above). Overwrites always the next operation
                _updateAsync.Call();
            }, 
            null, TimeSpan.Zero, TimeSpan.FromMilliseconds(500));
        }

        #endregion C'tor

        #region OnSelectFieldOfView

        /// <summary>
        /// Called when [can select field of view].
        /// </summary>
        /// <returns><c>true</c> if both sliders are locked; otherwise, <c>false</c>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanSelectFieldOfView()
        {
            return LockLeft && LockRight;
        }

        /// <summary>
        /// Called when [select field of view].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSelectFieldOfView()
        {
            if (!OnCanSelectFieldOfView())
                return;

            PanelStack.Pop();
        }
        #endregion OnSelectFieldOfView

        #region OnPageChanged

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPopPanel(ref bool refusePopping)
        {
            // determine if the dialogue was canceled
            Canceled = ReturnButton;

            _timer.Dispose();
            _timer = null;
        }

        #endregion OnPageChanged
    }
}
