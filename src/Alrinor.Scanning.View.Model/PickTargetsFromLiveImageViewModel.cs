/*
 * Lets the user choose target directions from a live camera image in one of three ways: a picked
 * point, the image centre (crosshair), or a fence rectangle. The fence choice runs a preview range
 * scan and then opens a panel for picking a vector in that scan. Each chosen direction goes as a
 * vector to a wrapped DefinedTargetScanViewModel, which holds the target list and count, and this
 * class re-raises that model's property changes. The callbacks passed through DoPick decide what
 * follows each addition: popping the panel or generating a new target. Leaving through the return
 * button with targets in the list asks for confirmation first.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Point = System.Windows.Point;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    public class PickTargetsFromLiveImageViewModel : PickVectorFromLiveImageViewModel, IDefinedTargetScans
    {
        /// <summary>
        /// Holds the target, the list and the count; the forwarding properties and several methods
        /// below only delegate to it.
        /// </summary>
        private readonly DefinedTargetScanViewModel _definedTargetScans;
        /// <summary>
        /// Set once the user confirms discarding, so a later OnPopPanel goes straight to the base
        /// handling instead of asking again.
        /// </summary>
        private bool _ignoreChanges;

        public PickTargetsFromLiveImageViewModel(DefinedTargetScansViewModel parentVm, ScanParameter scanParameters, Target target, ImageViewerSettings viewerSettings = null)
            : base(parentVm.Context, scanParameters, viewerSettings)
        {
            _definedTargetScans = new DefinedTargetScanViewModel(parentVm, scanParameters, target);
            // Re-raises the wrapped model's notifications under the same property names, so
            // bindings on the forwarding properties update.
            _definedTargetScans.PropertyChanged += OnDefinedTargetScansChanged;
        }

        public Target Target
        {
            get { return _definedTargetScans.Target; }
        }

        public ObservableCollection<TargetScanListItem> DefinedTargetScans
        {
            get { return _definedTargetScans.DefinedTargetScans; }
            set { _definedTargetScans.DefinedTargetScans = value; }
        }

        public int NoOfTargets
        {
            get { return _definedTargetScans.NoOfTargets; }
            set { _definedTargetScans.NoOfTargets = value; }
        }

        public override void OnDoubleClick(Point pickedPoint)
        {
            PickedPoint = pickedPoint;
            // A double-click always picks by point, whatever the mode. Without a target id prefix
            // the panel is popped afterwards, in line with OnCanAddTargetToList, which refuses
            // list additions without a prefix. Otherwise a new target is generated for the next
            // pick.
            AddTargetByPickedPoint(() =>
            {
                if (String.IsNullOrWhiteSpace(Configuration.TargetIdPrefix))
                {
                    PanelStack.Pop();
                }
                else
                {
                    GenerateNewTarget();
                }
            });
        }

        public override bool OnCanPickTarget()
        {
            // If the list already has entries, confirming is always allowed. Otherwise the
            // requirement depends on the mode: point mode needs a picked point, fence mode needs a
            // fence window, and crosshair mode needs only a live image.
            if(DefinedTargetScans.Any())
            {
                return true;
            }
            if (PickTargetMode)
            {
                return PickedPoint.HasValue;
            }
            if (FenceMode)
            {
                return FenceWindow.HasValue;
            }
            return LiveImage != null;
        }

        public override void OnPickTarget()
        {
            if(!OnCanPickTarget())
            {
                return;
            }

            // Existing list entries are taken as the result, so no further pick is made.
            if (DefinedTargetScans.Any())
            {
                PanelStack.Pop();
                return;
            }

            DoPick(() => PanelStack.Pop());
        }

        public bool OnCanAddTargetToList()
        {
            // Without a prefix no new target can be added to the list; the mode checks below match
            // OnCanPickTarget.
            if (string.IsNullOrEmpty(Configuration.TargetIdPrefix))
            {
                return false;
            }
            if (PickTargetMode)
            {
                return PickedPoint.HasValue;
            }
            if (FenceMode)
            {
                return FenceWindow.HasValue;
            }
            return LiveImage != null;
        }

        public void OnAddTargetToList()
        {
            if (!OnCanAddTargetToList())
            {
                return;
            }

            DoPick(_definedTargetScans.GenerateNewTarget);
            // Point-pick mode is left once the pick has been started, so the next addition does
            // not reuse point mode unless it is chosen again.
            PickTargetMode = false;
        }

        public bool OnCanShowList()
        {
            return _definedTargetScans.OnCanShowList();
        }

        public void OnShowList()
        {
            _definedTargetScans.OnShowList();
        }

        public override void OnPopPanel(ref bool refusePopping)
        {
            // Only a pop through the return button is guarded. Other pops, and a pop after the
            // user has already confirmed, use the base handling.
            if (!ReturnButton || _ignoreChanges)
            {
                base.OnPopPanel(ref refusePopping);
                return;
            }
            // Any counted target means something would be lost. For example, with NoOfTargets 0
            // the panel pops without asking, and with 1 or more the user is asked.
            bool gotChanges = NoOfTargets > 0;
            if (!gotChanges)
            {
                base.OnPopPanel(ref refusePopping);
                return;
            }

            // On Yes the list is cleared and the pop is repeated with _ignoreChanges set.
            // Otherwise nothing more happens here and the panel stays.
            MessageBoxYesNo("Changes will be discarded.", "Do you really want to continue?", () =>
            {
                _ignoreChanges = true;
                DefinedTargetScans.Clear();
                PanelStack.Pop();
            });

            // This pop is refused while the question is open. ReturnButton is reset, so the next
            // pop is not handled as a return-button pop.
            refusePopping = true;
            ReturnButton = false;
        }

        public override void OnPanelTurnedInvisible()
        {
            // Point-pick mode is dropped when the panel turns invisible, so the panel does not
            // stay in that mode while hidden.
            if (PickTargetMode)
            {
                PickTargetMode = false;
            }
            base.OnPanelTurnedInvisible();
        }

        /// <summary>
        /// The mode is checked in order: point first, then fence, then crosshair. The callback runs
        /// only if that pick passes its own checks.
        /// </summary>
        private void DoPick(Action callback = null)
        {
            if (PickTargetMode)
            {
                AddTargetByPickedPoint(callback);
                return;
            }

            if (FenceMode)
            {
                AddTargetsByFence(callback);
                return;
            }

            AddTargetByCrosshair(callback);
        }

        private void AddTargetByPickedPoint(Action callback = null)
        {
            if (!PickedPoint.HasValue)
            {
                return;
            }

            var imagePos = PickedPoint.Value;
            // The picked image position is mapped to a laser direction using the live image's
            // centre, face, rotation and zoom. Distance is not known, so the vector is built with
            // 0.0 and acts as a direction-only guess.
            var dir = ScanControl.PixelToLaserDirection(LiveImage.Center, LiveImage.Face, LiveImage.RotationAngle, LiveImage.Zoom, imagePos.X, imagePos.Y);
            Tracer.TraceEvent(TraceEventType.Information, 0, "Manually picked direction: AzPrj={0} ElPrj={1}, imagePos x={2} y={3}", dir.Az, dir.El, imagePos.X, imagePos.Y);

            // Directions at or below the elevation cut-off show an error, add nothing and skip the
            // callback.
            if (!TargetIsAboveCutoff(dir))
            {
                return;
            }

            AddDefinedTargetScan(Vector.FromDirDist(dir, 0.0));
            if (callback != null)
            {
                callback();
            }
        }

        private void AddTargetByCrosshair(Action callback = null)
        {
            // Image position (0.5, 0.5) is the middle of the image, where the crosshair is. This
            // pick is used when neither point mode nor fence mode is active.
            var imagePos = new Point(0.5, 0.5);
            var dir = ScanControl.PixelToLaserDirection(LiveImage.Center, LiveImage.Face, LiveImage.RotationAngle, LiveImage.Zoom, imagePos.X, imagePos.Y);
            Tracer.TraceEvent(TraceEventType.Information, 0, "Crosshair picked direction: AzPrj={0} ElPrj={1}, imagePos x={2} y={3}", dir.Az, dir.El, imagePos.X, imagePos.Y);

            if (!TargetIsAboveCutoff(dir))
            {
                return;
            }

            AddDefinedTargetScan(Vector.FromDirDist(dir, 0.0));
            if (callback != null)
            {
                callback();
            }
        }

        private void AddTargetsByFence(Action callback)
        {
            if (!FenceWindow.HasValue)
            {
                return;
            }

            var window = FenceWindow.Value;
            var leftTop = ScanControl.PixelToLaserDirection(LiveImage.Center, LiveImage.Face, LiveImage.RotationAngle, LiveImage.Zoom, window.Left, window.Top);
            var rightBottom = ScanControl.PixelToLaserDirection(LiveImage.Center, LiveImage.Face, LiveImage.RotationAngle, LiveImage.Zoom, window.Right, window.Bottom);

            // The two fence corners become an azimuth/elevation window that bounds the preview
            // scan; only the window's centre is logged.
            var hx = HxWindow.FromLTRB(leftTop.Az, leftTop.El, rightBottom.Az, rightBottom.El);
            Tracer.TraceEvent(TraceEventType.Information, 0, "Fence picked direction: AzPrj={0} ElPrj={1}", hx.Center.Az, hx.Center.El);

            var scannerType = Environment.ScannerType;
            var calculations = QualityCalulationsFactory.Create(scannerType);
            // The requested step is 0.00156 m at 10 m. GetResolutionIdx finds the matching entry
            // in the scanner's supported table, and that supported step is used for both scan step
            // arguments and for the quality type. The 10 m distance is also passed to RangeScan.
            var dangularResolution = new AngularResolution(Distance.FromMeters(0.00156), Distance.FromMeters(10));
            int idx = calculations.GetResolutionIdx(dangularResolution.DistanceStep.Meters);
            var angularResolution = new AngularResolution(Distance.FromMeters(calculations.SupportedResolutionsTable[idx]), Distance.FromMeters(10));
            var rangeScan = new RangeScan(hx, FieldOfViewType.Object, ResolutionType.Angular, RangeScanMode.Full, dangularResolution.Distance.Meters, angularResolution.DistanceStep.Meters, angularResolution.DistanceStep.Meters, CurrentEnvironmentalCorrection);
            var qualityType = calculations.GetQualityType(1, angularResolution, RangeScanMode.Full);
            rangeScan.SetScanModeParameters(qualityType: qualityType);

            var activityGroup = new ActivityGroup("Pick Target By Fence", rangeScan);
            var workFlow = new DoScanWork(this);
            // When the preview scan done through DoScanWork completes, the flow continues with
            // PickTargetVectorFromScan.
            workFlow.UseScanPreview(activityGroup, () =>
            {
                PickTargetVectorFromScan(callback);
            });
        }

        private void PickTargetVectorFromScan(Action callback)
        {
            // The first RangeScanResult among the last results is used. If there are no results,
            // or none of that type, nothing is added and the callback never runs.
            var rangeScanResultsArray = ScanControl.GetLastResults();
            if (rangeScanResultsArray == null)
            {
                return;
            }
            var lastRangeScanResult = rangeScanResultsArray.Values.OfType<RangeScanResult>().FirstOrDefault();
            if (lastRangeScanResult == null)
            {
                return;
            }

            // The result joins the RangeScanResults collection that is handed to the scan-pick
            // view model.
            RangeScanResults.Add(lastRangeScanResult);
            var viewerSettings = new ViewerSettings { AllowBubbleView = false, InitialViewerMode = ViewerMode.PickTarget };

            var pickVectorFromScanViewModel = new PickVectorFromScanViewModel(Context, RangeScanResults, lastRangeScanResult, viewerSettings);
            // An empty Results list leaves nothing to pick, so no panel is pushed.
            if (pickVectorFromScanViewModel.Results.Count == 0)
            {
                return;
            }

            // When the pushed panel completes, its selected vector is added (AddDefinedTargetScan
            // ignores null). The camera move is then started through AsyncAction, and the callback
            // runs last.
            PanelStack.Push(pickVectorFromScanViewModel, () =>
            {
                AddDefinedTargetScan(pickVectorFromScanViewModel.SelectedVector);
                var async = new AsyncAction(() => MoveCamera(), null, null);
                async.Call();
                callback();
            });
        }

        private bool TargetIsAboveCutoff(Direction pickedDirection)
        {
            // Elevation is compared in radians, and a value equal to the cut-off counts as too
            // low.
            if (pickedDirection.El <= ElevationCutoff.Radian)
            {
                MessageBoxOk("Error", "Picked target beyond the elevation cut-off angle.", MessageBoxImage.Error);
                return false;
            }
            return true;
        }

        private void MoveCamera()
        {
            // Aims the camera at the current live image centre, using the face from the camera
            // setting.
            var pickedPoint = new Point(0.5, 0.5);
            var pickDir = ScanControl.PixelToLaserDirection(LiveImage.Center, LiveImage.Face, LiveImage.RotationAngle, LiveImage.Zoom, pickedPoint.X, pickedPoint.Y);
            ScanControl.MoveCamera(pickDir, CameraSetting.Face);
        }

        public void AddDefinedTargetScan(Vector guessCenter)
        {
            // Null vectors are ignored, so callers can pass a selection that may be empty without
            // checking it.
            if (guessCenter == null)
            {
                return;
            }
            _definedTargetScans.AddDefinedTargetScan(guessCenter);
        }

        public Alrinor.Scanning.Measurement.RangeScanMode GetRangeScanMode()
        {
            return _definedTargetScans.GetRangeScanMode();
        }

        public void GenerateNewTarget()
        {
            _definedTargetScans.GenerateNewTarget();
        }

        private void OnDefinedTargetScansChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }
    }
}
