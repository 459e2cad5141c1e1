/*
 * Runs a fine scan of one survey target on one or both instrument faces and fits the target centre
 * from the scanned points. RunActivityProcedure measures a distance if the guess has none, derives
 * a scan window from the target fit module, trims it at the elevation cutoff, and validates it
 * through GetScanParameter and ValidateParameters. Each face then waits for the sensor and scans
 * into a multiplexed observer that feeds the result store, the fit data and the live preview.
 * Between the scan and the fit, the laser may be moved toward the next target; fitted centres are
 * stored per face. At the end the station coordinates are updated and the deviation between the
 * two faces is traced. ActivityState flags are set and cleared around store preparation, scanning
 * and fitting so other code can see which phase is running.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Alrinor.Scanning.Algorithm.TargetFitModule;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.Measurement;
using Angle = Alrinor.Scanning.Angle;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.ScanControl.Executors
{
    /// <summary>
    /// Executor used for Target scans
    /// </summary>
    internal class TargetScanExecutor : TargetScanExecutorBase<TargetScan, TargetScanResult>
    {
        #region Fields

        /// <summary>
        /// Built from the scanner type in the constructor; ValidateParameters uses it both to check
        /// a RangeScan and to ask for valid resolutions and quality.
        /// </summary>
        private readonly ScanParameterValidator _validator;

        /// <summary>
        /// Flag to decide if the instrument is upside down or not
        /// </summary>
        private readonly bool _upsideDown;
        /// <summary>
        /// When this reports that compensation is unsupported, dynamic tilt compensation and
        /// cancel-on-tilt-out-of-range are both forced off, whatever the configuration says.
        /// </summary>
        private readonly IFeatureManager _featureManager;
        /// <summary>
        /// Converts between sensor directions and laser/tilt-corrected directions: forward for the
        /// stored result window, backward only for tracing the fitted centre.
        /// </summary>
        private readonly IPointKinModule _kinModule;

        /// <summary>
        /// Lower elevation limit of -55 degrees, taken in signed form (about -0.96 rad); scan
        /// windows whose bottom edge falls below it are trimmed or rejected.
        /// </summary>
        private static readonly Angle ElCutting = Angle.FromDegree(-55).SignedCircle;

        #endregion

        #region Construction

        /// <summary>
        /// TargetScanExecutor for instruments with tilt sensor
        /// </summary>
        /// <param name="scanControl"></param>
        /// <param name="activity"></param>
        /// <param name="context"></param>
        /// <param name="tiltSensor"></param>
        /// <param name="sensorControl"></param>
        /// <param name="scannerType"></param>
        /// <param name="upsideDown"></param>
        /// <param name="featureManager"></param>
        /// <param name="targetFitModule"></param>
        /// <param name="currentLivePreview"></param>
        /// <param name="kinModule"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TargetScanExecutor(
            ScanControl scanControl, Data.Activity activity, ExecutionContext context, ITiltSensor tiltSensor,
            ISensorControl sensorControl, ScannerType scannerType, bool upsideDown, IFeatureManager featureManager,
            ITargetFitModule targetFitModule, ICurrentLivePreview currentLivePreview, IPointKinModule kinModule):
            base(scanControl, activity, context, tiltSensor, sensorControl, scannerType, targetFitModule, currentLivePreview)
        {
            // All dependencies are stored before the result is built, and the validator is tied to
            // the same scanner type as the base class.
            _kinModule = kinModule;
            _featureManager = featureManager;
            _upsideDown = upsideDown;
            _validator = new ScanParameterValidator(scannerType);
            // The result is created up front with a fresh id, the context, setup and activity ids,
            // a local timestamp and the activity's environmental correction, so the procedure
            // below only fills in fields.
            CurrentResult = new TargetScanResult(Guid.NewGuid(), context.Id, context.Setup.ProjectId,
                                                 context.Setup.Id, activity.Id, DateTime.Now)
                                {
                                    EnvironmentalCorrection = Activity.EnvironmentalCorrection
                                };
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Run the procedure
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void RunActivityProcedure()
        {
            // Suppresses the screen saver while distance measurement and parameter validation run;
            // the flags are reset to None just before each face's scan starts.
            CurrentProgress.SetControlFlags(Progress.ControlFlags.ScreenSaverSuppression);
            CurrentResult.Target = Activity.Target;
            CurrentResult.Face = Activity.Face;
            CurrentResult.UpsideDown = _upsideDown;
            // A missing range scan mode falls back to Combined for both distance measurement and
            // scanning.
            RangeScanMode rangeScanMode = Activity.RangeScanMode ?? RangeScanMode.Combined;
            var useCompensator = CurrentConfiguration.TiltCompensation == Control.TiltCompensation.Dynamic;
            var cancelOutOfRange = CurrentConfiguration.CancelScanWhenTiltOutOfRange;
            // An unsupported feature overrides the configuration, so the compensator state
            // recorded below is the effective one, not the configured one.
            if(!_featureManager.IsCompensationSupported)
            {
                useCompensator = false;
                cancelOutOfRange = false;
            }
            // Recorded after the feature check, so a configured Dynamic compensation on
            // unsupported hardware is stored as off.
            CurrentResult.CompensatorState = useCompensator;
            Tracer.TraceInformation("Setup Id:{0} Name:{1} Station Id:{2} Name:{3}", Context.Setup.Id,
                                    Context.Setup.Name, Context.Setup.StationPoint.Id, Context.Setup.StationPoint.Name);
            // The guess direction is given in setup coordinates and transformed into sensor
            // coordinates; its distance is kept unchanged and may be zero.
            var guessCenter = new SensorVector(Context.Setup.Transform(Activity.GuessCenter.Direction),
                                               Activity.GuessCenter.Distance);
            var targetType = new TargetType(Activity.Target.TypeName, Activity.Target.Height,
                                            Activity.Target.Offset, Activity.Target.FitType, Activity.Target.Diameter);

            // No distance provided?
            if (Math.Abs(guessCenter.Distance) < 1E-6)
            {
                // Face2 is used only when the activity asks for exactly Face2; any other value
                // measures on Face1.
                Face distanceMeasurementFace = (Activity.Face == Face.Face2) ? Face.Face2 : Face.Face1;
                // The returned distance replaces the zero guess; a null result means the
                // measurement failed or was cancelled.
                Distance? measurement = MeasureTargetCenterDistance(rangeScanMode, guessCenter, distanceMeasurementFace,
                                                                    targetType, useCompensator, cancelOutOfRange, Context.CancellationToken, Activity.Id);
                if (measurement != null)
                {
                    guessCenter = new SensorVector(guessCenter.Direction, measurement.Value);
                }
                else
                {
                    Tracer.TraceEvent(TraceEventType.Information, 0, "Distance measurement failed");
                    // Cancelled if the token was triggered, otherwise Error; returning here skips
                    // the scan and the store preparation entirely.
                    CurrentResult.State = Context.CancellationToken.IsCancellationRequested ? ResultState.Cancelled : ResultState.Error;
                    return;
                }
            }

            // Starts at Standard and is passed by ref, so the fit module may change the quality
            // along with the window and line counts.
            QualityType quality = QualityType.Standard;
            // Produces the scan window and the elevation and azimuth line counts that the
            // validation below starts from.
            TargetFitModule.GetRangeScanParameter(ScannerType, guessCenter, targetType, TargetScanType.ClosedTarget,
                                                  rangeScanMode, ref quality, out SensorWindow fieldOfView,
                                                  out int numEl, out int backScanLines);

            // Check if the fov has to be adjusted because of the el cutting line
            if (fieldOfView.Bottom < ElCutting.Radian)
            {
                // The window bottom is raised to the cutoff by shrinking DeltaEl and moving the
                // centre up by half the cut. Example: bottom -1.00 rad, DeltaEl 0.20 → correction
                // about 0.04, below the limit of 0.05 (a quarter of DeltaEl), so the centre rises
                // 0.02 and DeltaEl becomes 0.16. A correction above a quarter of DeltaEl throws
                // TargetAtElevationCutoffException instead.
                double correction = Math.Abs(fieldOfView.Bottom - ElCutting.Radian);
                // Target is missing large parts in the scan. return immediatly
                if (correction > 0.25 * fieldOfView.DeltaEl)
                    throw new TargetAtElevationCutoffException(CurrentResult.Target.Id);

                // Only the elevation of the guess centre moves; azimuth and distance are kept, and
                // the new window is centred on this shifted direction.
                guessCenter = SensorVector.FromAzElDist(guessCenter.Direction.Az,
                                                        guessCenter.Direction.El + 0.5 * correction,
                                                        guessCenter.Distance);
                fieldOfView = new SensorWindow(guessCenter.Direction, fieldOfView.DeltaAz,
                                               fieldOfView.DeltaEl - correction);
            }

            // Returns parameters already adjusted by the validator, or null when no valid set was
            // found within its retry limit.
            var validatedScanParameter = GetScanParameter(guessCenter, Activity.Face, numEl, backScanLines,
                                                          useCompensator, fieldOfView, quality, rangeScanMode);

            // A failed validation aborts the activity with a general exception rather than setting
            // a result state.
            if (validatedScanParameter == null)
                throw new Exception("Invalid Finescan Parameter");

            // From here on the validated counts replace the ones suggested by the target fit
            // module.
            numEl = validatedScanParameter.NumEl;
            // backScanLines now holds the total azimuth line count, front and back lines together.
            backScanLines = validatedScanParameter.NumOfFrontScanLines + validatedScanParameter.NumOfBackScanLines;

            // the scan size is the maximum of the validated one and the one of face I
            // this prevents a different field of view in the second face
            var scanParameterFaceIForFOV = SensorControl.GetRangeScanParameter(fieldOfView, Face.Face1, backScanLines,
                                                         numEl, useCompensator, null, quality, rangeScanMode);
            int numAz = Math.Max(backScanLines, scanParameterFaceIForFOV.NumOfBackScanLines + scanParameterFaceIForFOV.NumOfFrontScanLines);
            int numEl1 = Math.Max(numEl,scanParameterFaceIForFOV.NumEl);
            
            // Window
            CurrentResult.Window = new SensorWindow(_kinModule.LaserAndTiltForward(validatedScanParameter.Window.Center).Item1,
                                                    validatedScanParameter.Window.DeltaAz.Radian,
                                                    validatedScanParameter.Window.DeltaEl.Radian);
            // NumAz and NumEl stored here are the maxima computed above, not the validated values;
            // the window just set is the validated window centre pushed through the forward
            // laser/tilt transform.
            CurrentResult.NumAz = numAz;
            CurrentResult.NumEl = numEl1;
            CurrentResult.ScanMode = validatedScanParameter.ScanMode;
            CurrentResult.NumOfBackScanLines = validatedScanParameter.NumOfBackScanLines;
            CurrentResult.Quality = validatedScanParameter.QualityType;
            // Stored with the result so later processing can tell which sensor hardware produced
            // the data.
            CurrentResult.HardwareRevision = SensorControl.GetHardwareRevision();

            // The store is prepared only when a control scan store exists; LongTermTransaction
            // brackets the preparation call, which returns the result's name.
            if (Context.ControlScanStore != null)
            {
                Context.ActivityState.Set(ScanControlState.LongTermTransaction,true);
                CurrentResult.Name = Context.ControlScanStore.PrepareTaskResult(CurrentResult, validatedScanParameter.BinaryType);
                Tracer.TraceInformation("Result Id:{0} Name:{1}", CurrentResult.Id, CurrentResult.Name);
                Context.ActivityState.Clear(ScanControlState.LongTermTransaction);
            }

            // Loop over all faces and start measurements
            Face face = Activity.Face;
            // The face value is treated as a bit mask: each pass handles the Face1 bit first if
            // set, otherwise Face2, then clears that bit at the end. With both bits set, the loop
            // runs Face1, then Face2, then ends at zero.
            while (face != 0)
            {
                Face currFace = ((int) face & (int) Face.Face1) != 0
                                    ? Face.Face1
                                    : Face.Face2;

                // The trace block groups all scan and fit tracing for this face under one heading.
                using (new TraceBlock($"Fine Scan Face {currFace}"))
                {
                    // Marks the fine scan phase; it is cleared in the finally block after the
                    // wait, so it does not stay set when the scan wait throws.
                    Context.ActivityState.Set(ScanControlState.TargetScanFineScan, true);
                    // Convert Face for temporary storage
                    var scanFace = (currFace == Face.Face1) ? 0 : 1;

                    // WaitForstate will send wait till instrument is prepared for measuring
                    SensorControl.WaitForState(SensorControlState.MeasurementReady, 15000, Context.CancellationToken);

                    Face scanParameterFace;
                    SensorWindow scanWindow;
                    if (currFace == Face.Face2 &&
                        fieldOfView.DeltaAz > Math.PI)
                    {
                        scanParameterFace = Face.Face1;
                        scanWindow = new SensorWindow(new SensorDirection(fieldOfView.Center.Az + Math.PI,
                                                                          fieldOfView.Center.El),
                                                      fieldOfView.DeltaAz, fieldOfView.DeltaEl);
                    }
                    else
                    {
                        scanParameterFace = currFace;
                        scanWindow = fieldOfView;
                    }

                    // Per-face parameters reuse the shared line counts, so both faces request the
                    // same grid size.
                    ScanParameter scanParameterFaceI = SensorControl.GetRangeScanParameter(scanWindow, scanParameterFace,
                                                                                           backScanLines, numEl,
                                                                                           useCompensator, null,
                                                                                           quality, rangeScanMode);

                    // Collects the scanned points for the fit; its dimensions come from the
                    // result, and it also needs the number of returns per point.
                    var scanResultObserver = new TargetScanLineObserver(CurrentResult.NumAz, CurrentResult.NumEl,
                                                                        scanParameterFaceI.NumberOfReturns);
                    // Each face gets a new live preview that replaces the previous one.
                    CurrentLivePreview.CurrentPreview = LivePreviewFactory.Create(null);
                    var livepreview = ScanPreviewObserverFactory.Create(CurrentLivePreview.CurrentPreview,
                                                                        scanParameterFaceI, currFace);

                    // Forwards scan lines to the control store under face index 0 for Face1 or 1
                    // for Face2, using the validated binary type.
                    var databaseObserver = new ScanLineDatabaseForwarderObserver(CurrentResult,
                                                                                 Context.ControlScanStore, scanFace, 0,
                                                                                 validatedScanParameter.BinaryType);

                    // Each scan line goes to all three observers: store, fit data and live
                    // preview.
                    var multiObserver = new MultiplexScanLineObserver(databaseObserver, scanResultObserver, livepreview);
                    CurrentProgress.SetControlFlags(Progress.ControlFlags.None);
                    // Progress is counted in azimuth lines, with the validated estimated time as
                    // the total duration.
                    CurrentProgress.ResetTaskProgress(Activity.Id, CurrentResult.NumAz, validatedScanParameter.EstimatedTime);
                    Tracer.TraceInformation("Field Of View: {0}", scanParameterFaceI.Window);
                    Tracer.TraceInformation("               {0}x{1} Points", scanParameterFaceI.NumOfRequestedAz, scanParameterFaceI.NumEl);

                    // The scan runs as a task; the wait below blocks until it ends and may use the
                    // tilt compensator.
                    Task<ScanStatistics> scanTask = SensorControl.StartScan(scanParameterFaceI, CurrentProgress, Context.CancellationToken, multiObserver);
                    try
                    {
                        // Cancelling on tilt out of range is requested only when the compensator
                        // is on and the configuration asks for it.
                        WaitForScanOrImaging(scanTask, useCompensator, useCompensator && cancelOutOfRange);
                    }
                    finally
                    {
                        Context.ActivityState.Clear(ScanControlState.TargetScanFineScan);

                    }

                    // Check Exceptions
                    if (scanTask.Exception != null)
                        throw scanTask.Exception;

                    // If scan was cutoff, no further processing is necessary.
                    if (CurrentResult.State == ResultState.Cancelled || CurrentResult.State == ResultState.Timeout || CurrentResult.State == ResultState.Error || CurrentResult.State == ResultState.OutOfRange)
                        break;

                    // Finds this activity's position in the execution queue to look up the next
                    // one; First throws if the activity is not in the queue.
                    var first = Context.ActivitiesToExecute.First(x => x.Activity == Activity);
                    int activityNr = Context.ActivitiesToExecute.IndexOf(first);
                    TargetScan next = null;
                    Face nextFace = Face.Face1;

                    // With both face bits still set, the next measurement is this same target on
                    // the other face; on the last face pass the next queued activity is used
                    // instead.
                    if (face == Face.Both)
                    {
                        next = Activity;
                        nextFace = ((currFace == Face.Face1) ? Face.Face2 : Face.Face1);
                    }
                    else
                    {
                        // Look up next target activity parameters to determine target fit environment
                        if (Context.ActivitiesToExecute.Count > activityNr + 1)
                            next = Context.ActivitiesToExecute[activityNr + 1].Activity as TargetScan;

                        // Only a following TargetScan counts; other activity types leave next as
                        // null and the laser is not moved.
                        if (next != null)
                        {
                            // Determine face preference
                            if (Math.Abs(next.GuessCenter.Distance) < 1E-6)
                            {
                                // Without a known distance, the next target will first measure its
                                // distance, and that measurement uses Face2 only for an exact
                                // Face2 request, matching the rule used earlier in this method.
                                nextFace = ((next.Face == Face.Face2) ? Face.Face2 : Face.Face1);
                            }
                            else
                            {
                                // With a distance known, the next scan starts on Face1 whenever
                                // its Face1 bit is set.
                                nextFace = (((int) next.Face & (int) Face.Face1) != 0 ? Face.Face1 : Face.Face2);
                            }
                        }
                    }

                    // if there is a next target, move the center of scanrange, to reduce the move time of motors.
                    // no need to wait for instrument, measurementready-state because we lock the instrument insl-fit  and no other task should be executed yet!
                    if (next != null)
                    {
                        // The next guess centre is transformed into sensor coordinates, and the
                        // laser is moved there before fitting starts, so the motor move overlaps
                        // the fit computation.
                        var targetDirection = Context.Setup.Transform(next.GuessCenter.Direction);
                        SensorControl.MoveLaser(targetDirection, nextFace, MoveModes.MoveClient);
                    }
                    using (new TraceBlock("Target Fitting"))
                    {
                        // Marks the fit phase; progress is reset with no total and no estimated
                        // time while fitting runs.
                        Context.ActivityState.Set(ScanControlState.TargetScanFit,true);
                        CurrentProgress.ResetTaskProgress(Activity.Id, null, null);
                        CurrentProgress.SetControlFlags(Progress.ControlFlags.None);
                        // Fits on the points collected by this face's observer; err and confidence
                        // are returned even when the fit fails and yields null.
                        TargetFit scanResult = TargetFitModule.FindTargetCenter(scanResultObserver.ScanData,
                                                                                BinaryType.IntensityDistancePolar,
                                                                                targetType,
                                                                                TargetScanType.ClosedTarget,
                                                                                null, out double err, out double confidence);

                        // A failed fit is only traced; this face's centre stays unset, which later
                        // skips the face deviation report.
                        if (scanResult == null)
                        {
                            Tracer.TraceEvent(TraceEventType.Information, 0, $"Fitting failed for face {currFace}, error = {err}, confidence = {confidence}");
                        }
                        else
                        {
                            // The backward-transformed centre is used only for the verbose trace
                            // below; the stored centre is the fitted one.
                            var realTransformedCenter = _kinModule.LaserAndTiltBackward(scanResult.Center, currFace);

                            Tracer.TraceEvent(TraceEventType.Information, 0, "Target Center {0}", scanResult.Center);
                            Tracer.TraceEvent(TraceEventType.Verbose, 0, "Target Normal {0} Orientation {1}", scanResult.Normal, scanResult.Orientation);
                            Tracer.TraceEvent(TraceEventType.Verbose, 0, "Target Center {0}", realTransformedCenter);
                            // Fit errors above 0.002 and confidences below 0.85 are traced as
                            // warnings rather than information.
                            Tracer.TraceEvent(err > 0.002 ? TraceEventType.Warning : TraceEventType.Information, 0,
                                               "Fit Error {0:F4}", err);
                            Tracer.TraceEvent(confidence < 0.85 ? TraceEventType.Warning : TraceEventType.Information, 0,
                                               "Fit Confidence {0:F4}", confidence);
                            if (currFace == Face.Face1)
                            {
                                // A significant environmental correction scales the fitted centre
                                // before it is stored; otherwise the raw fitted centre is kept.
                                if (CurrentResult.EnvironmentalCorrection != null && CurrentResult.EnvironmentalCorrection.IsSignificant)
                                {
                                    CurrentResult.MeasuredCenterFaceI = CurrentResult.EnvironmentalCorrection.GetScaledMeasuredCenter(scanResult.Center);
                                }
                                else
                                {
                                    CurrentResult.MeasuredCenterFaceI = scanResult.Center;
                                }
                                // Normal, plane distance and rotation are stored only for
                                // non-sphere fits; sphere targets leave these fields unset.
                                if (Activity.Target.FitType != TargetFitType.Sphere)
                                {
                                    CurrentResult.NormalVectorFaceI = scanResult.Normal;
                                    CurrentResult.PlaneDistanceFaceI = scanResult.Distance;
                                    CurrentResult.TargetRotationFaceI = scanResult.Orientation;
                                }
                            }
                            else
                            {
                                if (CurrentResult.EnvironmentalCorrection != null && CurrentResult.EnvironmentalCorrection.IsSignificant)
                                {
                                    CurrentResult.MeasuredCenterFaceII = CurrentResult.EnvironmentalCorrection.GetScaledMeasuredCenter(scanResult.Center);
                                }
                                else
                                {
                                    CurrentResult.MeasuredCenterFaceII = scanResult.Center;
                                }
                                if (Activity.Target.FitType != TargetFitType.Sphere)
                                {
                                    CurrentResult.NormalVectorFaceII = scanResult.Normal;
                                    CurrentResult.PlaneDistanceFaceII = scanResult.Distance;
                                    CurrentResult.TargetRotationFaceII = scanResult.Orientation;
                                }
                            }
                        }
                        // Clears the fit phase flag after the centre for this face has been
                        // stored.
                        Context.ActivityState.Clear(ScanControlState.TargetScanFit);
                    }
                }
                // Removes the handled face bit; once no bits remain, the loop ends.
                face &= ~currFace;
            }
            // update the StationCoordinates
            CurrentResult.UpdateCenterCoordinates(Context.Setup);
            // UpdateCenterCoordinates derives station coordinates from the setup; Center remains
            // null when no usable face centre exists.
            if (CurrentResult.Center != null)
            {
                Tracer.TraceEvent(TraceEventType.Information, 0, "Target Center {0}", CurrentResult.Center);
            }
            else
            {
                Tracer.TraceEvent(TraceEventType.Information, 0, "No target center found.");
            }
            // calculate and output the difference of faceI and faceII measurements
            if(null!=CurrentResult.MeasuredCenterFaceI && null!=CurrentResult.MeasuredCenterFaceII)
            {
                // Euclidian distance
                double distance = Math.Sqrt(Math.Pow(CurrentResult.MeasuredCenterFaceI.X - CurrentResult.MeasuredCenterFaceII.X, 2) +
                                            Math.Pow(CurrentResult.MeasuredCenterFaceI.Y - CurrentResult.MeasuredCenterFaceII.Y, 2) +
                                            Math.Pow(CurrentResult.MeasuredCenterFaceI.Z - CurrentResult.MeasuredCenterFaceII.Z, 2));
                // Straight-line distance between the two face centres. Example: (1, 0, 0) and (1,
                // 0.003, 0.004) give sqrt(0.000009 + 0.000016) = 0.005 m.
                Tracer.TraceEvent(TraceEventType.Information, 0, "Deviation of Centers {0}", Distance.FromMeters(distance));
                // Angular difference
                Tuple<double, double, double> polarCoordFaceI = AngleFunctions.Cartesian2Polar(CurrentResult.MeasuredCenterFaceI.X, CurrentResult.MeasuredCenterFaceI.Y, CurrentResult.MeasuredCenterFaceI.Z);
                // Item1 of the polar tuple is read as azimuth and Item2 as elevation; the third
                // value is not used.
                double azFaceI = polarCoordFaceI.Item1; 
                double elFaceI = polarCoordFaceI.Item2;
                Tuple<double, double, double> polarCoordFaceII = AngleFunctions.Cartesian2Polar(CurrentResult.MeasuredCenterFaceII.X, CurrentResult.MeasuredCenterFaceII.Y, CurrentResult.MeasuredCenterFaceII.Z);
                double azFaceII = polarCoordFaceII.Item1;
                double elFaceII = polarCoordFaceII.Item2;
                double differenceAzimuth = Math.Abs(AngleHelper.ConvertToSignedRadian(azFaceI-azFaceII) * Math.Cos(elFaceI));
                Tracer.TraceEvent(TraceEventType.Information, 0, "Deviation of Centers Azimuth {0} arcsec", AngleFunctions.Rad2ArcSec(differenceAzimuth));
                // The elevation difference is used unscaled and without sign conversion.
                double differenceElevation = Math.Abs(elFaceI-elFaceII);
                Tracer.TraceEvent(TraceEventType.Information, 0, "Deviation of Centers Elevation {0} arcsec", AngleFunctions.Rad2ArcSec(differenceElevation));
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Turns the angular window into linear step sizes at the target distance and builds a
        /// user-defined RangeScan in setup coordinates. ValidateParameters then adjusts it in
        /// place, and the sensor is asked for parameters using the adjusted counts, quality and
        /// mode. Returns null when validation fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ScanParameter GetScanParameter(SensorVector d, Face face,
            int numEl, int backScanLines, bool compensatorOn, SensorWindow fow, QualityType? quality, RangeScanMode scanmode)
        {
            // A non-positive distance is replaced by 10 m so step sizes stay positive.
            double distance = (d.Distance > 0) ? d.Distance : 10;
            // Each step size is the window's arc length at the distance divided by the given
            // count, as computed by CalculateFOV.
            Distance dAz = CalculateFOV(distance, fow.DeltaAz, numEl);
            Distance dEl = CalculateFOV(distance, fow.DeltaEl, backScanLines);
            // The RangeScan is built in setup coordinates, while the sensor call below still
            // receives the original sensor window.
            var datafov = CurrentSetup.Transform(fow);
            var rangeScan = new RangeScan(datafov, FieldOfViewType.UserDefined, ResolutionType.UserDefined, scanmode, distance, dAz.Meters, dEl.Meters, null)
                                {
                                    QualityType = quality
                                };
            // Quality calculations are initialised for the scanner type before validation reads
            // them.
            rangeScan.InitQualityCalculations(ScannerType);
            bool success = ValidateParameters(rangeScan);
            if (!success)
                return null;
            // Uses the counts and quality that validation may have changed, not the ones passed
            // in.
            ScanParameter parameter = SensorControl.GetRangeScanParameter(fow, face, rangeScan.NumAz, rangeScan.NumEl,
                                                      compensatorOn, null, rangeScan.QualityType,
                                                      rangeScan.RangeScanMode, null, null, true);
            return parameter;
        }

        /// <summary>
        /// Arc length is distance times angle, divided by the step count. Example: 20 m × 0.01 rad
        /// = 0.2 m over 100 steps gives 0.002 m. This is double division, so zero steps yields
        /// infinity rather than an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Distance CalculateFOV(double distnace, double delta, int numSteps)
        {
            double fov = distnace * delta;
            double stepSize = fov / numSteps;
            return Distance.FromMeters(stepSize);
        }

        /// <summary>
        /// Tries up to 10 rounds. Each round validates the RangeScan and repairs the first problem
        /// found, in this order: quality or resolution out of range, NumAz too low, NumEl too low,
        /// window too small. Any other non-valid status ends the loop. Success also requires a
        /// final ValidateRangeScanParameters check to report Valid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ValidateParameters(RangeScan parameter)
        {
            int cnt = 0;
            bool success = false;
            Tracer.TraceEvent(TraceEventType.Information, 0, "ValidateParameters...");
            do
            {
                cnt++;
                ValidationStatus status = _validator.ValidateActivity(parameter);
                Tracer.TraceEvent(TraceEventType.Information, 0, $"ScanParameters Validation Result = {status}");
                if (status.HasFlag(ValidationStatus.Valid))
                {
                    success = true;
                    break;
                }
                if (status.HasFlag(ValidationStatus.QualityOutOfRange) ||
                    status.HasFlag(ValidationStatus.ResolutionAzOutOfRange) ||
                    status.HasFlag(ValidationStatus.ResolutionElOutOfRange))
                {
                    // Linear steps are wrapped as angular resolutions at the scan distance; the
                    // validator adjusts them and the quality by ref for the scan mode and the
                    // window centre elevation, and the results are written back as metres.
                    AngularResolution SelectedAzRes = new AngularResolution(Distance.FromMeters(parameter.AzResolution), Distance.FromMeters(parameter.Distance));
                    AngularResolution SelectedElRes = new AngularResolution(Distance.FromMeters(parameter.ElResolution), Distance.FromMeters(parameter.Distance));
                    QualityType SelectedQuality = parameter.QualityType ?? QualityType.Standard;
                    _validator.GetValidTargetScanParameters(
                        parameter.RangeScanMode, parameter.Window.Center.El,
                        ref SelectedAzRes, ref SelectedElRes,
                        ref SelectedQuality, true);
                    parameter.AzResolution = SelectedAzRes.DistanceStep.Meters;
                    parameter.ElResolution = SelectedElRes.DistanceStep.Meters;
                    parameter.QualityType = SelectedQuality;

                    continue;
                }
                if (status.HasFlag(ValidationStatus.NumAzTooLow))
                {
                    // Adjusts the resolution for the current azimuth count before the next round
                    // revalidates.
                    parameter.GetMaxValidResolution(parameter.NumAz);
                    continue;
                }
                if (status.HasFlag(ValidationStatus.NumElTooLow))
                {
                    // Same adjustment, driven by the current elevation count.
                    parameter.GetMaxValidResolution(parameter.NumEl);
                    continue;
                }
                if (status.HasFlag(ValidationStatus.FovTooLow))
                {
                    // Enlarges the RangeScan window in place before revalidating.
                    parameter.IncreaseWindow();
                    continue;
                }
                // A status with none of the handled flags cannot be repaired here, so the loop
                // stops with success still false.
                break;
            } while (!success && cnt < 10);

            if (success)
            {
                // Passing the validator alone is not enough; the base class's range scan check
                // must also report Valid.
                ValidationStatus status = ValidateRangeScanParameters(parameter);
                if (status.HasFlag(ValidationStatus.Valid))
                {
                    Tracer.TraceEvent(TraceEventType.Information, 0, "...Valid Parameters Found");
                    return true;
                }
            }
            Tracer.TraceEvent(TraceEventType.Warning, 0, "...No set of valid parameters could be found");
            return false;
        }

        #endregion
    }

    /// <summary>
    /// Thrown when more than a quarter of the window height lies below the elevation cutoff; it
    /// carries the target id so callers can tell which target was rejected.
    /// </summary>
    internal class TargetAtElevationCutoffException : Exception
    {
        public TargetAtElevationCutoffException(string targetId) :
            base(string.Format("Target {0} too close to elevation cutoff.", targetId))
        {
            TargetId = targetId;
        }

        /// <summary>
        /// The id passed to the constructor, also embedded in the exception message.
        /// </summary>
        public string TargetId { get; private set; }
    }
}
