/*
 * Extends the live-image view model with a single laser distance measurement. A request turns
 * either the picked pixel or a fixed fallback position into a laser direction, runs a
 * MeasureDistance activity through ScanControl and pushes a wait panel. UpdateView then polls
 * ScanControl for the result, stores it, clears the task and pops the panel. While
 * IsMeasuringDistance is set, window moving, picking, navigation and zooming are disabled. The
 * task field doubles as the busy marker, so a new measurement can start only after UpdateView has
 * cleared it.
 */
using System;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Measurement;
using System.Windows;
using Point = System.Windows.Point;

namespace Alrinor.Scanning.View.Model
{
    public class MeasureDistanceVM : LiveImageVM
    {
        #region fields

        bool _isMeasuringDistance;
        MeasureDistanceResult _measureResult;
        /// <summary>
        /// Non-null from the start of a measurement until UpdateView sees its result or sees the
        /// flag cleared; OnCanMeasureDistance refuses to start while it is set.
        /// </summary>
        MeasureDistance _measureTask;

        #endregion //fields

        #region Properties

        public MeasureDistanceResult MeasureDistanceResult
        {
            get { return _measureResult; }
            private set { _measureResult = value; }
        }

        public MeasureDistance MeasureDistance 
        {
            get { return _measureTask; }
            private set { _measureTask = value; }
        }

        public bool IsMeasuringDistance
        {
            get { return _isMeasuringDistance;}
            set
            {
                if (value == _isMeasuringDistance) 
                    return;

                _isMeasuringDistance = value; 
                // Each interaction flag is the inverse of the measuring flag, so clearing the flag
                // re-enables all three at once.
                CanMoveWindow = !_isMeasuringDistance;         
                CanPick = !_isMeasuringDistance;
                CanNavigate = !_isMeasuringDistance;
            }
        }

        #endregion Properties

        #region Constructors

        public MeasureDistanceVM(IViewContext context, 
            CameraSetting cameraSetting, ImageWhiteBalance whiteBalance)
            : base(context, cameraSetting, whiteBalance, null)
        {

        }

        #endregion Constructors

        #region Methods

        #region ViewModelBase

        public override void OnDoubleClick(Point pickedPoint)
        {
            PickedPoint = pickedPoint;
            // A double-click always aims at the clicked point, whatever PickTargetMode says; the
            // parameterless overload uses PickTargetMode instead.
            var pickTargetMode = true; //for double-click we need original target to aim.

            OnMeasureDistance(pickTargetMode);
        }

        public void OnMeasureDistance()
        {
            OnMeasureDistance(PickTargetMode);
        }

        private void OnMeasureDistance(bool pickTargetMode)
        {
            if (!OnCanMeasureDistance())
                return;

            IsMeasuringDistance = true;
            Face face = LiveImage.Face;

            Direction direction = null;

            if (pickTargetMode)
            {
                // PickedPoint is nullable; without a point the direction stays null and the
                // fallback below is used.
                if(PickedPoint != null)
                    direction = ScanControl.PixelToLaserDirection(LiveImage.Center,
                        LiveImage.Face, LiveImage.RotationAngle, LiveImage.Zoom, PickedPoint.Value.X, PickedPoint.Value.Y);
            }
            
            // Used when not in pick mode or when no point was picked: the fixed coordinates 0.5,
            // 0.5 take the place of the picked point.
            if (direction == null)
            {
                direction = ScanControl.PixelToLaserDirection(LiveImage.Center,
                   LiveImage.Face, LiveImage.RotationAngle, LiveImage.Zoom, 0.5, 0.5);
            }


            // Kept in the field so UpdateView can ask ScanControl for this activity's result.
            _measureTask = new MeasureDistance(
                direction,
                face,
                CurrentEnvironmentalCorrection,
                GetMeasureRange(),
                1);

            const string title = "Measure Distance";

            var group = new ActivityGroup(title, new Activity[] {_measureTask});

            ScanControl.Run(group);
            // The callback given with the wait panel clears IsMeasuringDistance; UpdateView relies
            // on that flag to drop a task that never produced a result.
            PanelStack.Push(new WaitForTaskVM(Context, StringTable.Translate("MeasuringDistance@TitleBar"), group),
                () => IsMeasuringDistance = false);
        }

        private RangeScanMode GetMeasureRange()
        {
            var maxRange = Environment.FeatureTable.MaxRangeMode;
            // Only when the feature table allows DualScan does the overview setting matter:
            // NormalDualScan or DualScan give DualScan, anything else gives NormalScan. Example:
            // maximum DualScan with overview NormalScan yields NormalScan. Any other maximum is
            // returned unchanged.
            if (maxRange == RangeScanMode.DualScan)
            {
                //work around to use the same a overview scan settings for measure distance scan.
                switch (DefaultScanParameters.OverviewRangeScanMode)
                {
                    case RangeScanMode.NormalDualScan:
                    case RangeScanMode.DualScan:
                        return RangeScanMode.DualScan;

                    default:
                        return RangeScanMode.NormalScan;
                }
                
            }

            return Environment.FeatureTable.MaxRangeMode;
        }

        public bool OnCanMeasureDistance()
        {
            if (MeasureDistance != null)
                return false;

            // Also refuses when WaitForScanner reports that the scanner has not reached
            // CameraInitialized.
            if (!WaitForScanner(ScanControlState.CameraInitialized))
                return false;

            if (LiveImage == null)
                return false;

            return true;
        }

        public override void UpdateView()
        {
            base.UpdateView();

            if (MeasureDistance == null)
                return;
            
            try
            {
                // Polled on every view update; a null result means the measurement is still
                // running. An exception here is swallowed and leaves the task set, so the next
                // update polls again.
                MeasureDistanceResult result = ScanControl.GetResult<MeasureDistanceResult>(MeasureDistance);

                if (result != null)
                {
                    MeasureDistanceResult = result;
                    MeasureDistance = null;
                    // Close wait dialog.
                    PanelStack.Pop();
                }
                else if (!IsMeasuringDistance)
                {
                    // The flag was cleared by the wait panel callback without a result arriving,
                    // so the task is released and a new measurement may start.
                    MeasureDistance = null;
                }
            }
            catch
            {
            }
        }

        public override bool OnCanZoomAll()
        {
            // Each zoom command is blocked during a measurement on top of the base class
            // conditions.
            return !IsMeasuringDistance && base.OnCanZoomAll();
        }

        public override bool OnCanZoomIn()
        {
            return !IsMeasuringDistance && base.OnCanZoomIn();
        }

        public override bool OnCanZoomOut()
        {
            return !IsMeasuringDistance && base.OnCanZoomOut();
        }

        #endregion //ViewModelBase

        #endregion Methods
    }
}
