/*
 * Live-image panel in which the user defines targets for the orientation wizard. A target's rough
 * direction comes from a picked or double-clicked image point, from the image center, or from a
 * fence that first runs a quick range scan and then lets the user choose a vector in it.
 * AddTargetToList turns that direction into a BacksightTargetItem named through ICamOriTempName.
 * Return records how the panel was left, so the owner can take the list or go on to scanning, and
 * OnPopPanel asks before a plain return discards targets. The scanner-state subscription made in
 * the constructor is removed only once popping is accepted.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using System.Runtime.CompilerServices;
using Point = Alrinor.Scanning.Data.Point;

// ReSharper disable once CheckNamespace

namespace Alrinor.Scanning.View.Model
{
    #region SetupTargetPickingVM

    public class SetupTargetPickingVM : LiveImageVM
    {
        private readonly ICamOriTempName _getViewConfEnv;
        private readonly SetupTargetListVM.IOnWork _onWork;
        /// <summary>
        /// Set once the user has confirmed discarding the targets, so the second pop that the
        /// confirmation triggers is not questioned again.
        /// </summary>
        private bool _delete0CmdMessBox;
        private int _noOfTargets;
        private bool _showStatusText;
        private double _targetHeight;
        private ObservableCollection<string> _pointNames;
        /// <summary>
        /// Camera direction and face recorded by OnPickTarget; after a fence pick the camera is
        /// moved back to it.
        /// </summary>
        private Tuple<Direction, Face> _lastCameraPosition;
        /// <summary>
        /// Default target type; scanners outside settings family 1 switch to the 4 inch variant in
        /// the constructor.
        /// </summary>
        private TargetType _targetType = TargetType.BlackWhite;

        [method: MethodImpl(MethodImplOptions.NoInlining)]
        public SetupTargetPickingVM(ICamOriTempName getViewConfEnv, SetupTargetListVM.IOnWork doEdit,
            BacksightTargetItems definedTargetScans = null,
            ImageViewerSettings viewerSettings = null)
            : base(getViewConfEnv.GetICamOriVm.Context, getViewConfEnv.GetICamOriVm.CameraSettingInt,
                getViewConfEnv.GetICamOriVm.ImageWhiteBalance, viewerSettings)
        {
            _onWork = doEdit;
            _getViewConfEnv = getViewConfEnv;
            
            AllowPickByFence = true;

            // Starts as a plain return, so leaving the panel by going back asks before discarding
            // any defined targets.
            Return = ERetVal.JustReturn;

            if (QualityCalulationsFactory.GetScanSettingsFamily(Environment.ScannerType) !=
                ScanSettingsFamily.Family1)
            {
                // Assigned to the field, not to the property, so TargetHeight is not set from this
                // type's DefaultHeight and no change notification is raised.
                _targetType = TargetType.BWTarget4Inch;
            }

            // Without a given collection, an empty one backed by the scan store is created.
            DefinedTargetScans = definedTargetScans ?? new BacksightTargetItems(Environment.ScanStore);
            PointsInProject = ScanStore.GetPoints(CurrentProject.Id);

            // The distinct names of the project's points, sorted with the default string ordering.
            PointNames =
                new ObservableCollection<string>(PointsInProject.Select(e => e.Name).Distinct().OrderBy(e => e));

            Environment.ScannerStateChanged += OnScannerStateChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDoubleClick(System.Windows.Point pickedPoint)
        {
            // A double-click adds the target directly, without checking OnCanPickTarget and
            // without recording the camera position.
            PickedPoint = pickedPoint;
            AddTargetByPick(pickedPoint);
        }

        #region utilities

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPickTarget()
        {
            if (!OnCanPickTarget())
                return;
            // Remembered before picking so that a fence pick can return the camera to this
            // position.
            _lastCameraPosition = ScanControl.GetCurrentCameraDirection();
            PickTarget();
        }

        private bool ExistActivSelectedTarget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Tells whether the viewer currently holds a selection that could become a target;
                // any mode not listed throws.
                switch (ViewerMode)
                {
                    case ViewerMode.None:
                        return false;
                    case ViewerMode.MoveCenter:
                        return true;
                    case ViewerMode.Pan:
                        return false;
                    case ViewerMode.Fence:
                        return FenceWindow.HasValue;
                    case ViewerMode.PickTarget:
                        return PickedPoint.HasValue;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PickTarget()
        {
            // Pick mode uses the stored point and fence mode scans the fenced area first. Any
            // other mode takes the image center as the guess.
            if (PickTargetMode)
                AddTargetByPick(PickedPoint.Value);
            else if (FenceMode)
            {
                // The fence corners are turned into laser directions so that the window can be
                // scanned in azimuth and elevation.
                var win = FenceWindow.Value;

                // prepare scan

                var topLeftVector = ScanControl.PixelToLaserDirection(LiveImage.Center, LiveImage.Face,
                    LiveImage.RotationAngle, LiveImage.Zoom, win.Left, win.Top);
                var bottomRightVector = ScanControl.PixelToLaserDirection(LiveImage.Center, LiveImage.Face,
                    LiveImage.RotationAngle, LiveImage.Zoom, win.Right, win.Bottom);

                var windowScan = HxWindow.FromLTRB(topLeftVector.Az, topLeftVector.El,
                    bottomRightVector.Az, bottomRightVector.El);

                // The scan distance is the range at which the narrower side of the window spans
                // 0.3 m, but at least 10 m. Example: a 0.01 rad window gives 0.3 / (2 · tan 0.005)
                // ≈ 30 m, while a 0.1 rad window gives about 3 m, which is raised to 10 m.
                var angularWidth = System.Math.Min(windowScan.DeltaAz, windowScan.DeltaEl);
                var scanDistance = System.Math.Max(10, 0.3 / (2 * System.Math.Tan(angularWidth / 2)));

                // Desired point spacing in meters at scanDistance.
                const double resolution = 0.0125;

                var calc = QualityCalulationsFactory.Create(Environment.ScannerType);

                // The spacing is reprojected to the 10 m reference distance and then mapped to an
                // index in the scanner's table of supported resolutions.
                var angRes = new AngularResolution(Distance.FromMeters(resolution), Distance.FromMeters(scanDistance))
                    .ReprojectDistance(Distance.FromMeters(10));
                var resIdx = calc.GetResolutionIdx(angRes.DistanceStep.Meters);

                // The angular resolution is rebuilt from the supported table entry at 10 m, so the
                // scan uses a step the scanner actually offers.
                var angRes10 = new AngularResolution(Distance.FromMeters(calc.SupportedResolutionsTable[resIdx]),
                    Distance.FromMeters(10));
                var rangeScan = new RangeScan(windowScan, FieldOfViewType.FenceQuick, ResolutionType.MaximumNumberPoints,
                    RangeScanMode.Normal, angRes.Distance.Meters, angRes10.DistanceStep.Meters,
                    angRes10.DistanceStep.Meters, CurrentEnvironmentalCorrection);

                var qualityType = calc.GetQualityType(1, angRes10, RangeScanMode.Normal);
                rangeScan.SetScanModeParameters(qualityType: qualityType);

                // do scan

                var pickScan = new ActivityGroup("Pick Target By Fence", rangeScan);
                var doScan = new DoScanWork(this);
                // The scan runs with a preview, and GetTargetByFence then reads its results.
                doScan.UseScanPreview(pickScan, () => { GetTargetByFence(pickScan); });
            }
            else
            {
                // (0.5, 0.5) is passed as the pixel position of the image center to obtain the
                // guess direction.
                var stCenter = new System.Windows.Point(0.5, 0.5);
                var guessCenter = ScanControl.PixelToLaserDirection(LiveImage.Center, LiveImage.Face,
                    LiveImage.RotationAngle, LiveImage.Zoom, stCenter.X, stCenter.Y);
                // Distance 0: only the direction of the guess is known.
                AddTarget(Vector.FromDirDist(guessCenter, 0));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddTargetByPick(System.Windows.Point pickedPoint)
        {
            var guessCenter = ScanControl.PixelToLaserDirection(LiveImage.Center, LiveImage.Face,
                LiveImage.RotationAngle, LiveImage.Zoom, pickedPoint.X, pickedPoint.Y);
            AddTarget(Vector.FromDirDist(guessCenter, 0));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanPickTarget()
        {
            // Pick mode needs a picked point, fence mode needs a fence window, and any other mode
            // needs only a live image.
            return PickTargetMode ? PickedPoint.HasValue : FenceMode ? FenceWindow.HasValue
                : LiveImage != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetTargetByFence(ActivityGroup scanResult)
        {
            // Reads the most recent scan results. If they are missing, hold no range scan or yield
            // no candidate vectors, no target is added and nothing is reported.
            var results = ScanControl.GetLastResults();
            if (results == null)
                return;

            var rangeScanResult = results.Values.OfType<RangeScanResult>().FirstOrDefault();
            if (rangeScanResult == null)
                return;

            var vm = new PickVectorFromScanViewModel(Context, new[] { rangeScanResult }, rangeScanResult);
            if (vm.Results.Count == 0)
                return;

            // The vector chosen in the picker panel becomes the target when that panel closes.
            PanelStack.Push(vm, () => AddTarget(vm.SelectedVector));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddTarget(Vector vector)
        {
            AddTargetToList(vector);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void AddTargetToList(Vector guessCenter)
        {
            try
            {
                // The temporary name comes from the wizard's current target picker through
                // ICamOriTempName.
                var targetScanName = _getViewConfEnv.GetINewTempName.GetNewTempName();
                if (guessCenter == null)
                    return;

                var target = new Target(targetScanName, TargetType.Name,
                    TargetType.FitType,
                    TargetType.Diameter, TargetHeight, TargetType.TargetOffset);

                // Setups with two faces scan the target in both faces.
                var targetScan = new TargetScan(target,
                    Configuration.SetupTwoFaces ? Face.Face1 | Face.Face2 : Face.Face1, guessCenter,
                    CurrentEnvironmentalCorrection);

                var item = new BacksightTargetItem(Configuration, targetScan, null, true);

                DefinedTargetScans.Add(item);

                // Remembers the type that was used and updates the count shown to the user.
                CurrentTargetTypeId = TargetType.Id;
                NoOfTargets = DefinedTargetScans.Count;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // The finally block also runs on the early return for a null guess. It always
                // leaves picking mode, and after a fence pick it moves the camera back
                // asynchronously, either to the direction saved by OnPickTarget or, if none was
                // saved, to direction 0 on the current camera face.
                if (ViewerMode != ViewerMode.None)
                {
                    var isFenceMode = ViewerMode == ViewerMode.Fence;

                    ViewerMode = ViewerMode.None;

                    if (isFenceMode)
                    {
                        if (_lastCameraPosition != null)
                            new AsyncAction(() => ScanControl.MoveCamera(_lastCameraPosition.Item1, _lastCameraPosition.Item2)).Call();
                        else
                            new AsyncAction(() => ScanControl.MoveCamera(0, CameraSetting.Face)).Call();
                        
                    }
                }
            }
        }
        #endregion

        #region commands

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPopPanel(ref bool refusePopping)
        {
            Action doAction = null;
            // A plain return with defined targets is refused once and replaced by a yes/no
            // question; Yes sets _delete0CmdMessBox and pops again, and that pop then passes.
            // Returns that take the list or go on to scanning pop without asking, and any other
            // value throws.
            switch (Return)
            {
                case ERetVal.NonDef:
                case ERetVal.JustReturn:
                    if (!_delete0CmdMessBox && DefinedTargetScans.Any())
                    {
                        doAction = () =>
                        {
                            _delete0CmdMessBox = true;
                            PanelStack.Pop();
                        };
                        MessageBoxYesNo(String.Empty, "Do you want to discard the defined target(s) and leave the target list?",doAction);
                        refusePopping = true;
                    }
                    break;
                case ERetVal.ReturnTakeList:
                case ERetVal.ReturnScan:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The base may refuse as well, so the scanner-state handler is removed only when
            // popping really goes ahead.
            if (!refusePopping)
                base.OnPopPanel(ref refusePopping);

            if (!refusePopping)
                Environment.ScannerStateChanged -= OnScannerStateChanged;
        }

        private bool ItemsInList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return DefinedTargetScans.Any(); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool OnCanShowList()
        {
            return ItemsInList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnShowList()
        {
            if (!OnCanShowList()) return;
            var vm = new SetupTargetListVM(Context, DefinedTargetScans, _onWork);
            PanelStack.Push(vm, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanScanR()
        {
            var definedTargetScans = DefinedTargetScans;
            // Scanning is offered while the list is empty, while some target has no result, or
            // while the viewer holds an active selection.
            return !definedTargetScans.Any() || definedTargetScans.Any(e => e.Result == null)
                   || ExistActivSelectedTarget;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetCamPos()
        {
            // The camera direction at the image center is handed to the owner so that it can reuse
            // the camera position.
            if (LiveImage != null && LiveImage.Center != null)
            {
                var vector = ScanControl.PixelToCameraDirection(LiveImage.Center, LiveImage.Face,
                    LiveImage.RotationAngle, LiveImage.Zoom, .5, .5);

                _onWork.SetLastCamereaPosition(vector);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnScanR()
        {
            if (!OnCanScanR()) return;
            SetCamPos();

            // An active selection, or the current view when the list is empty, is added as a
            // target before the panel is left.
            if ((!ItemsInList || ExistActivSelectedTarget) && OnCanPickTarget())
                PickTarget();

            // Return is set first so that OnPopPanel lets the panel go without asking. The pop is
            // passed as the callback of CalibrateTiltCompensatorBefore.
            Return = ERetVal.ReturnScan;
            var doScan = new DoScanWork(this);
            doScan.CalibrateTiltCompensatorBefore(() => PanelStack.Pop());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool OnCanStartScan()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnStartScan()
        {
            if (!OnCanStartScan()) return;
            SetCamPos();
            // Unlike OnScanR, a target is added here only while the list is still empty.
            if (!ItemsInList && OnCanPickTarget())
                PickTarget();

            // Set first so that OnPopPanel does not ask to discard; the pop happens at once,
            // without tilt calibration.
            Return = ERetVal.ReturnTakeList;
            PanelStack.Pop();
        }

        #endregion

        #region properties

        public ERetVal Return { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public bool AllowPickByFence { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public BacksightTargetItems DefinedTargetScans { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public int NoOfTargets
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _noOfTargets; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The equality checks in this setter and the others below stop change
                // notifications from being raised when the value has not changed.
                if (_noOfTargets == value) return;
                _noOfTargets = value;
                OnPropertyChanged("NoOfTargets");
            }
        }

        public Point[] PointsInProject { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public ObservableCollection<string> PointNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _pointNames; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                if (value == _pointNames) return;
                _pointNames = value;
                OnPropertyChanged("PointNames");
            }
        }

        public bool ShowStatusText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _showStatusText; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_showStatusText == value) return;
                _showStatusText = value;
                OnPropertyChanged("ShowStatusText");
            }
        }

        public double TargetHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _targetHeight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_targetHeight == value) return;
                _targetHeight = value;
                OnPropertyChanged("TargetHeight");
            }
        }

        public bool CanChangeTargetHeight
        {
            // The height can be edited for types without a default height (DefaultHeight 0) or of
            // class DefinedHeight.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _targetType.DefaultHeight == 0 || _targetType.Class == TargetClass.DefinedHeight; }
        }

        public TargetType TargetType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _targetType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Also raises CanChangeTargetHeight, which depends on the type, and resets the
                // height to the new type's default.
                if (Equals(_targetType, value)) return;
                _targetType = value;
                OnPropertyChanged("TargetType");
                OnPropertyChanged("CanChangeTargetHeight");
                if (_targetType != null)
                    TargetHeight = _targetType.DefaultHeight;
            }
        }

        #region to do something

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnScannerStateChanged(global::Alrinor.Scanning.Control.ScanControlState state)
        {
            // The status bar shows the translated message only while the tilt sensor calibration
            // flag is set without an error; any other state clears it.
            if (state.CheckFlagAndNoError(global::Alrinor.Scanning.Control.ScanControlState.CalibratingTiltSensor))
            {
                StatusText = StringTable.Translate("Calibrating tilt sensor...@StatusBar");
                ShowStatusText = true;
            }
            else
            {
                StatusText = null;
                ShowStatusText = false;
            }
        }
        #endregion
        #endregion
    }
    #endregion

}
