/*
 * Runs a camera orientation sequence over the defined target scans: a target scan runs first, and
 * if it succeeds, two external-camera images are taken on either side of the target. Run saves the
 * laser direction and then CamOriScan starts a chain of callbacks (ForAllDefinedScans,
 * CallbackScan, CallbackPictures). These callbacks share one result list and one enumerator over
 * DefinedTargetScans, and each advances the enumerator once its target is handled. When the
 * enumerator is exhausted, ResultCollection is published and Exit restores the laser and invokes
 * the callback given to Run. The remaining members pass view context, configuration and scan
 * parameters through to the ICamOriVM.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    public class CamOriScanTargetAndImage : IConfigEnvironmentProvider
    {
        #region Fields

        private readonly TraceSource _tracer = new TraceSource("CamOriScanTargetAndImage");
        private ICamOriVM _vmb;
        /// <summary>
        /// Completion callback from Run; Exit clears it before invoking it, so it fires at most
        /// once per Run.
        /// </summary>
        private Action _onPopped;
        /// <summary>
        /// Assigned only after the last target has been handled; it holds one entry for each target
        /// whose scan succeeded and whose images were taken.
        /// </summary>
        public System.Collections.Generic.IEnumerable<ExtCamOrientMeasurement> ResultCollection;
        /// <summary>
        /// Face and direction captured by GetAndSaveLaserPosition and replayed by
        /// RestoreLaserPosition.
        /// </summary>
        private Face _previousFace;
        private Direction _previousDirection;

        #endregion Fields

        #region Constructor

        public CamOriScanTargetAndImage(ICamOriVM vmb, Setup currentSetup, System.Collections.Generic.IEnumerable<TargetScan> definedTargetScans) {
            _vmb = vmb;
            // Starts true and is cleared only by CallbackPictures, and only when it handles the
            // final target.
            this.Failed = true;
            this.CurrentSetup = currentSetup;
            this.DefinedTargetScans = definedTargetScans;
            // Project points are read once here and later handed to the target results view.
            PointsInProject = _vmb.ScanStore.GetPoints(_vmb.CurrentProject.Id);

        }



        #endregion

        #region Public Methods
        public void Run(Action onPopped) {
            _onPopped = onPopped;
            // Saved before any scan starts so that Exit can move the laser back afterwards.
            GetAndSaveLaserPosition();

            CamOriScan();
        }

        public void Exit() {
            RestoreLaserPosition();
            var onPopped = _onPopped;
            _onPopped = null;
            // Reading the field into a local and clearing it first means a repeated Exit does not
            // invoke the callback a second time.
            if (onPopped != null)
                onPopped();
        }

        /// <summary>
        /// Determines whether the current setup can execute a CamOri-scan.
        /// </summary>
        /// <returns>True if allowed, False otherwise.</returns>
        public bool OnCanCamOriScan() {
            // Needs a current project and a first defined target scan that is not null; an empty
            // sequence gives false.
            return (_vmb.CurrentProject != null) && (DefinedTargetScans.FirstOrDefault() != null);
        }

        public void CamOriScan() {
            _vmb.TraceCommandD("OnStartCamOriScan");

            var resultCollection = new List<ExtCamOrientMeasurement>();

            if (!OnCanCamOriScan())
                return;
            // The enumerator is created once and passed through every callback; its position marks
            // the target being processed, and each finished target advances it with one MoveNext.
            var definedTargetScansEnumerate = DefinedTargetScans.GetEnumerator();
            if (definedTargetScansEnumerate.MoveNext()) {
                ForAllDefinedScans(resultCollection, definedTargetScansEnumerate);
            }
        }

        private void ForAllDefinedScans(List<ExtCamOrientMeasurement> resultCollection, IEnumerator<TargetScan> definedTargetScansEnumerate) {
            try {
                // Each pass wraps only the current target scan in its own activity group.
                var activityGroup = new ActivityGroup("CamOri Target And Image Scans",
                                                      definedTargetScansEnumerate.Current);

                var doScan = new DoScanWork(_vmb);
                // CallbackScan receives the same list and enumerator so it can continue with the
                // next target.
                doScan.UseScanPreview(activityGroup, () => CallbackScan(resultCollection, definedTargetScansEnumerate));
            } catch (Exception ex) {
                _tracer.TraceException("ForAllDefinedScans", ex);
                throw;
            }
        }

        private void CallbackScan(List<ExtCamOrientMeasurement> resultCollection, IEnumerator<TargetScan> definedTargetScansEnumerate) {
            try {

              Dictionary<Guid, Result> results = _vmb.ScanControl.GetLastResults();
              // Only the first stored result is read; First throws on an empty dictionary.
              var tscanResult = results.First().Value as TargetScanResult;
              if (tscanResult.TargetScanResultState == TargetScanResultState.MeasurementSucceeded) {


                var scanParameter = _vmb.DefaultScanParameters;
                var camSetting = scanParameter.CameraSettingExternal;
                // Automatic exposure is passed as a zero TimeSpan; otherwise the configured
                // exposure time is used.
                var exposureTime = (camSetting.ExposureType == ImageExposureType.Automatic) ? new TimeSpan() : camSetting.ExposureTime;
                var imageCenterDirections = new List<Direction>();
                // The target centre's easting, northing and height form a vector whose direction
                // gives the target's azimuth and elevation.
                var laserDirection = Vector.FromEastingNorthingHeight(tscanResult.Center.Easting, tscanResult.Center.Northing, tscanResult.Center.Height);
                // Two image centres straddle the target horizontally: a target at azimuth 100°
                // gives images centred at 70° and 130°, both at the target's elevation.
                imageCenterDirections.Add(new Direction(Angle.FromRadian(laserDirection.Direction.Az) - Angle.FromDegree(30), Angle.FromRadian(laserDirection.Direction.El)));
                imageCenterDirections.Add(new Direction(Angle.FromRadian(laserDirection.Direction.Az) + Angle.FromDegree(30), Angle.FromRadian(laserDirection.Direction.El)));
                var externalImage = new ImageScanExtCam(imageCenterDirections, exposureTime, true);
                var scanGroup = new ActivityGroup("CamOri External Camera Imaging") { externalImage };

                _vmb.ScanControl.Run(scanGroup, _vmb.Environment.ScanStoreConnection, null);
                IPanelStack stack = _vmb.PanelStack;
                WaitForTaskVM wait = new WaitForTaskVM(this.Context, StringTable.Translate("External Camera Image Scan@TitleBar"), scanGroup);
                // The target result is captured in the closure so CallbackPictures can pair it
                // with the images.
                stack.Push(wait, () => CallbackPictures(resultCollection, definedTargetScansEnumerate, tscanResult));
              } else {
                // A target whose measurement did not succeed adds no entry, and the chain moves
                // on.
                if (definedTargetScansEnumerate.MoveNext()) {
                  ForAllDefinedScans(resultCollection, definedTargetScansEnumerate);
                } else {
                  // all results
                  ResultCollection = resultCollection;
                  Exit();
                }
              }
            } catch (Exception ex) {
              _tracer.TraceEvent(TraceEventType.Critical, 0, "ForAllDefinedScans: CallbackScan: {0}", ex.ToString());
              throw;
            }
        }

        private void CallbackPictures(List<ExtCamOrientMeasurement> resultCollection, IEnumerator<TargetScan> definedTargetScansEnumerate, TargetScanResult tscanResult) {
          try {
            // Cast and Single require exactly one last result, of type ImageScanExtCamResult;
            // anything else throws.
            var picResult = (_vmb.ScanControl.GetLastResults()).Values.Cast<ImageScanExtCamResult>().Single<ImageScanExtCamResult>();

            resultCollection.Add(
              new ExtCamOrientMeasurement {
                TargetScanResult = tscanResult,
                ImageResult = picResult
              });
            if (definedTargetScansEnumerate.MoveNext()) {
              ForAllDefinedScans(resultCollection, definedTargetScansEnumerate);
            } else {
              // Success is recorded only when the final target completed both the target scan and
              // the imaging.
              Failed = false;
              ResultCollection = resultCollection;
              Exit();
            }
          } catch (Exception ex) {
            // Unlike the other callbacks, this one traces the exception and does not rethrow it.
            _tracer.TraceEvent(TraceEventType.Critical, 0, "ForAllDefinedScans: CallbackPictures: {0}", ex.ToString());
          }
        }

        /// <summary>
        /// Shows the target scan results in a results view.
        /// </summary>
        /// <param name="activityGroup">The activity group the results belong to.</param>
        /// <param name="lastTargetScanResults">The results of the last target scans.</param>
        protected virtual void OnViewTargetScanResults(ActivityGroup activityGroup, IEnumerable<TargetScanResult> lastTargetScanResults) {
            // With no results, no view is shown.
            if (lastTargetScanResults == null)
                return;

            // Each result is wrapped with the current configuration; Select is deferred, so the
            // items are created only when enumerated.
            IEnumerable<TargetScanResultListItem> scanListItems = lastTargetScanResults.Select(e => new TargetScanResultListItem(Configuration, e));

            var targetResultsVM = new TargetResultsVM(Context, DefaultScanParameters, activityGroup, scanListItems, PointsInProject);

            // OnViewTargetResultsCompleted runs when this results panel finishes.
            _vmb.PanelStack.Push(targetResultsVM, () => OnViewTargetResultsCompleted(targetResultsVM));
        }

        protected virtual void OnViewTargetResultsCompleted(TargetResultsVM targetResultsVM) {
            if (targetResultsVM.ActivityGroup.Members.Any(e => e.Redo)) {
                targetResultsVM.ActivityGroup.Members.Where(e => e.Redo).Select(e => e.Activity);
            } else {
                // When no member is flagged Redo, the results panel is popped.
                _vmb.PanelStack.Pop();
            }
        }



        #endregion Public Methods

        #region Properties

        public bool Failed {
            get;
            private set;
        }

        public IEnumerable<TargetScan> DefinedTargetScans {
            get;
            private set;
        }

        public Setup CurrentSetup {
            get;
            private set;
        }

        public Point[] PointsInProject {
            get;
            private set;
        }

        #endregion Properties

        #region Methods

        private void GetAndSaveLaserPosition() {
            // Item1 of the returned pair is the direction and Item2 is the face.
            var laserDirection = this.Environment.ScanControl.GetCurrentLaserDirection();
            _previousDirection = laserDirection.Item1;
            _previousFace = laserDirection.Item2;
        }

        private void RestoreLaserPosition() {
            // The laser goes home first, then returns to the saved direction and face if one was
            // captured.
            this.Environment.ScanControl.MoveToHome(false);
            if (_previousDirection != null)
                this.Environment.ScanControl.MoveLaser(_previousDirection, _previousFace);
        }

        #endregion Methods
        #region IConfigEnvironmentProvider Members

        /// <summary>
        /// These provider members forward to the view model, and the setters write through to it.
        /// </summary>
        public IViewContext Context {
            get { return _vmb.Context; }
        }

        public ViewEnvironment Environment {
            get { return _vmb.Environment; }
        }

        public ViewConfiguration Configuration {
            get {
                return _vmb.Configuration;
            }
            set {
                _vmb.Configuration = value;
            }
        }

        public ScanParameter DefaultScanParameters {
            get {
                return (_vmb.DefaultScanParameters);
            }
            set {
                _vmb.DefaultScanParameters = value;
            }
        }
        #endregion
    }
}
