/*
 * Runs one calibration-and-alignment target scan: it estimates where the target is, measures the
 * target distance if the estimate lacks one, fine-scans the target in Face1 and then Face2, and
 * fits the target center in each face. RunActivityProcedure fills CurrentResult step by step with
 * the scan settings, the fitted center, normal, plane distance and rotation per face, and the raw
 * tilt read at each fitted center. Tilt compensation is switched off in the scanner configuration
 * for the whole scan section and restored in a finally block. When both faces fit, the result also
 * gets the spatial, azimuth and elevation deviation between the two centers. GuessTargetCenter and
 * GetDistance can take the starting distance from the stored result of a related target scan in
 * the same activity group.
 */
#region

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.Measurement;

#endregion

namespace Alrinor.Scanning.ScanControl.Executors
{
    /// <summary>
    /// Executor for CalibrationAndAlignmentTargetScan acquisition.
    /// </summary>
    class CaATargetScanExecutor : TargetScanExecutorBase<CaATargetScan, CaATargetScanResult>
    {
        /// <summary>
        /// Initializes a new instance of the CaATargetScanExecutor class.
        /// </summary>
        /// <param name="scanControl">Scan Control</param>
        /// <param name="activity">Performed activity.</param>
        /// <param name="context">Context.</param>
        /// <param name="tiltSensor">Tilt sensor</param>
        /// <param name="sensorControl">Sensor other sensors and devices.</param>
        /// <param name="scannerType">ScannerType e.g. Scanner8000</param>
        /// <param name="targetFitModule">Target Fit Module</param>
        /// <param name="currentLivePreview">Current Live Preview</param>
        public CaATargetScanExecutor(
            ScanControl scanControl,
            Activity activity,
            ExecutionContext context,
            ITiltSensor tiltSensor,
            ISensorControl sensorControl,
            ScannerType scannerType,
            Algorithm.TargetFitModule.ITargetFitModule targetFitModule,
            ICurrentLivePreview currentLivePreview)
            : base(scanControl, activity, context, tiltSensor, sensorControl, scannerType, targetFitModule, currentLivePreview)
        {
            // Named after its target: the check and adjust view models find a target's results by this name.
            this.CurrentResult = new CaATargetScanResult(
                Guid.NewGuid(), context.Id, context.Setup.ProjectId, context.Setup.Id, activity.Id, DateTime.Now, ((TargetScan)activity).Target.Id);
        }

        /// <summary>
        /// Do Activity.
        /// </summary>
        override protected void RunActivityProcedure()
        {
            // Refresh TemperatureSensor
            this.ScanControl.TemperatureSensor.TurretTemperature.ForceRefresh();

            // Dynamic tilt compensation and cancel-on-tilt-out-of-range come from the
            // configuration, but both are forced off on hardware without compensation support.
            // These flags only reach the distance measurement below; the fine scan itself runs
            // with compensation off.
            var useTiltCompensation = this.CurrentConfiguration.TiltCompensation == TiltCompensation.Dynamic;
            var stopScanIfTiltOutOfRange = this.CurrentConfiguration.CancelScanWhenTiltOutOfRange;
            if (!this.ScanControl.Features.IsCompensationSupported)
            {
                useTiltCompensation = false;
                stopScanIfTiltOutOfRange = false;
            }

            #region Preparing target center

            // Records which setup and station this target scan belongs to, so trace output can be
            // matched to a setup.
            Tracer.TraceInformation(
                "Setup Id:{0} Name:{1} Station Id:{2} Name:{3}",
                this.Context.Setup.Id,
                this.Context.Setup.Name,
                this.Context.Setup.StationPoint.Id,
                this.Context.Setup.StationPoint.Name);

            // The guess is in sensor coordinates and may have a zero distance, meaning only its
            // direction is known.
            SensorVector guessedCenter = GuessTargetCenter(Activity, Context);

            #endregion

            // Describes the target geometry for the fit module, both when choosing scan parameters
            // and when fitting the scanned data.
            var targetType = new TargetType(
                this.Activity.Target.TypeName,
                this.Activity.Target.Height,
                this.Activity.Target.Offset,
                this.Activity.Target.FitType,
                this.Activity.Target.Diameter);

            #region Result Preparations/Timestamp and temperature measurement

            // Result fields are set before any scan, so a result that ends early still carries its
            // target, temperature and orientation.
            CurrentResult.Target = this.Activity.Target;

            // The value is read after the ForceRefresh at the top of the method, so it reflects
            // the turret at the start of this scan.
            Temperature temperature = this.ScanControl.TemperatureSensor.TurretTemperature.Value;
            this.CurrentResult.Temperature = temperature.Celsius;

            Tracer.TraceInformation("Temperature: {0}", temperature);

            // Whether the scanner is mounted upside down is stored with the result.
            CurrentResult.UpsideDown = this.ScanControl.UpsideDown;

            // An activity without a range scan mode falls back to Single.
            var scanMode = this.Activity.RangeScanMode ?? RangeScanMode.Single;

            #endregion

            #region Guessed center distance adjustments

            // A guess distance of practically zero (below 1e-6) means the center was placed by
            // direction only. GuessTargetCenter may already have filled in a distance from a
            // related target, and in that case this measurement is skipped.
            if (Math.Abs(this.Activity.GuessCenter.Distance) < 0.000001)
            {
                // Center estimate was determined solely from the position and not the size of the target.
                // Start with measuring exact distance for more accuracy
                Distance? measuredDistance = MeasureTargetCenterDistance(
                    scanMode, guessedCenter, Face.Face1, targetType, useTiltCompensation, stopScanIfTiltOutOfRange, this.Context.CancellationToken, this.Activity.Id);
                // Only the distance is replaced; the guessed direction is kept.
                if (measuredDistance.HasValue)
                {
                    guessedCenter = new SensorVector(guessedCenter.Direction, measuredDistance.Value);
                }
                else
                {
                    // Nothing has changed the scanner configuration yet, so returning here needs
                    // no restore; the result keeps the DistanceMeasureFailed state.
                    Tracer.TraceEvent(TraceEventType.Information, 0, "Distance mesaurement failed");
                    CurrentResult.State = ResultState.DistanceMeasureFailed;
                    return;
                }
            }

            #endregion

            // Fiber-laser hardware starts with FiberLaser quality. GetRangeScanParameter takes the
            // quality by ref and may change it.
            QualityType qualityFiberLaser = this.ScanControl.Features.HasFiberLaser ? QualityType.FiberLaser : QualityType.Normal;

            #region Get FineScan2 parameter

            // Window and az/el counts are filled by the fit module from the guessed center, target
            // type and scan mode, then reused for every face scan below.
            SensorWindow scanWindow;
            int numAz;
            int numEl;
            ISensorControl scanSensorControl = this.SensorControl;
            this.ScanControl.TargetFitModule.GetRangeScanParameter(
                this.ScanControl.ScannerType,
                guessedCenter,
                targetType,
                Algorithm.TargetFitModule.TargetScanType.FineScan2,
                scanMode,
                ref qualityFiberLaser,
                out scanWindow,
                out numAz,
                out numEl);

            // This Face.Both parameter set describes the whole two-face scan. It is used for the
            // result metadata, the line counts of the observers and the preview, while each face
            // later gets its own parameter set.
            ScanParameter scanParameter = scanSensorControl.GetRangeScanParameter(
                scanWindow,
                Face.Both,
                numAz,
                numEl,
                false,
                null,
                qualityFiberLaser,
                scanMode,
                null,
                default(RangeFilter),
                true,
                false);
            // Without valid fine-scan parameters the activity stops with an exception before any
            // configuration change.
            if (scanParameter == null)
            {
                throw new Exception("Invalid Finescan Parameter");
            }

            #endregion


            #region Prepare compensation
            // The current configuration is kept so the finally block can restore it exactly. The
            // scan runs under a copy with tilt compensation off, so the raw tilt is measured
            // separately at each fitted center.
            var currentConfig = this.ScanControl.GetConfiguration();
            var preConfig =
                new ScannerConfiguration(currentConfig) { TiltCompensation = TiltCompensation.Off };

            this.ScanControl.ApplyConfiguration(preConfig);

            #endregion

            // Every exit from here, including the face-loop breaks and thrown scan exceptions,
            // passes through the finally block that reapplies the saved configuration.
            try
            {
            CurrentResult.CompensatorState = false;
            // The window center is passed through LaserAndTiltForward, so the result window is not
            // the raw sensor window; its width and height are kept in radians.
            CurrentResult.Window = new SensorWindow(
                this.ScanControl.KinModule.LaserAndTiltForward(scanParameter.Window.Center).Item1,
                scanParameter.Window.DeltaAz.Radian,
                scanParameter.Window.DeltaEl.Radian);
            CurrentResult.Face = Face.Both;
            // NumAz counts front and back scan lines together. For example, 40 front and 40 back
            // lines give 80.
            CurrentResult.NumAz = scanParameter.NumOfFrontScanLines + scanParameter.NumOfBackScanLines;
            CurrentResult.NumEl = scanParameter.NumEl;
            CurrentResult.ScanMode = scanParameter.ScanMode;
            CurrentResult.NumOfBackScanLines = scanParameter.NumOfBackScanLines;
            CurrentResult.Quality = scanParameter.QualityType;
            // The hardware revision is saved so the stored scan can be traced to the device that
            // made it.
            CurrentResult.HardwareRevision = SensorControl.GetHardwareRevision();

            // The result is registered in the control scan store only when a store exists. The
            // activity state flag is set only while that registration runs.
            if (Context.ControlScanStore != null)
            {
                Context.ActivityState.Set(ScanControlState.RegisterResultToControlScanStore, true);

                // The store returns the result name, which later appears in trace output such as
                // the tilt message.
                CurrentResult.Name = Context.ControlScanStore.PrepareTaskResult(CurrentResult, scanParameter.BinaryType);

                Tracer.TraceInformation(
                    "Result Id:{0} Name:{1}", CurrentResult.Id, CurrentResult.Name);

                Context.ActivityState.Clear(ScanControlState.RegisterResultToControlScanStore);
            }

            #region Scan Targeted Areas

            // Faces are scanned in a fixed order, Face1 then Face2. Any break below ends the loop,
            // so a failure on Face1 means Face2 is never scanned.
            foreach (var face in new[] { Face.Face1, Face.Face2 })
            {
                var faceType = face == Face.Face1 ? Face.Face1 : Face.Face2;
                using (new TraceBlock(string.Format("Fine Scan Face {0}", faceType)))
                {
                    // Progress is reset without a total and with updates suppressed while the data
                    // stream and sensor connection are prepared.
                    this.CurrentProgress.ResetTaskProgress(Activity.Id, null, null);
                    this.CurrentProgress.SetControlFlags(Progress.ControlFlags.NoUpdate);

                    // The Scanning flag is cleared in the finally block around the wait, even if
                    // the scan fails.
                    Context.ActivityState.Set(ScanControlState.Scanning, true);

                    // Face index for the store forwarder: 0 for Face1, 1 for Face2.
                    var activeFace = face == Face.Face1 ? 0 : 1;

                    // PreparingDataStream
                    var observer = new TargetScanLineObserver(
                        scanParameter.NumOfFrontScanLines + scanParameter.NumOfBackScanLines,
                        scanParameter.NumEl,
                        scanParameter.NumberOfReturns);

                    // A fresh preview is created for each face, so live output never mixes the two
                    // faces.
                    CurrentLivePreview.CurrentPreview =
                        LivePreviewFactory.Create(
                            wnd: null,
                            coarseScan: false);

                    // Every scan line goes to three consumers: the store forwarder writes the
                    // original data under the face index, the target observer collects the data
                    // used for fitting, and the preview observer shows it.
                    var scanObserver = new MultiplexScanLineObserver(
                        new ScanLineDatabaseForwarderObserver(
                            this.CurrentResult,
                            Context.ControlScanStore,
                            activeFace,
                            ControlScanStore.ResultIndex.Original,
                            scanParameter.BinaryType),
                        observer,
                        this.ScanControl.GetScanPreviewObserver(this.ScanControl.CurrentPreview, scanParameter, face, 1));

                    // Blocks until sensor communication is established, within the 15000 timeout
                    // and subject to the activity cancellation token.
                    scanSensorControl.WaitForState(SensorControlState.CommunicationEstablished, 15000, Context.CancellationToken);

                    // Progress is now sized to the total number of scan lines with the estimated
                    // time, and updates are enabled again.
                    this.CurrentProgress.ResetTaskProgress(
                        Activity.Id, scanParameter.NumOfFrontScanLines + scanParameter.NumOfBackScanLines, scanParameter.EstimatedTime);
                    this.CurrentProgress.SetControlFlags(Progress.ControlFlags.None);

                    // Per-face parameters reuse the window, counts, quality and mode chosen above;
                    // only the face differs.
                    var targetScanParameter = SensorControl.GetRangeScanParameter(
                        scanWindow,
                        face,
                        numAz,
                        numEl,
                        false,
                        null,
                        qualityFiberLaser,
                        scanMode,
                        null,
                        default(RangeFilter),
                        true,
                        false);

                    Tracer.TraceInformation("Field Of View: {0}", targetScanParameter.Window);
                    Tracer.TraceInformation("               {0}x{1} Points", targetScanParameter.NumOfRequestedAz, targetScanParameter.NumEl);

                    // The scan runs as a task that streams lines into the multiplex observer and
                    // reports into CurrentProgress.
                    Task<ScanStatistics> scanTask = SensorControl.StartScan(
                        targetScanParameter,
                        this.CurrentProgress,
                        Context.CancellationToken,
                        scanObserver);
                    try
                    {
                        // Waits for the scan to end; the Scanning flag is cleared whether the wait
                        // returns or throws.
                        WaitForScanOrImaging(scanTask, false, false);
                    }
                    finally
                    {
                        Context.ActivityState.Clear(ScanControlState.Scanning);
                    }

                    // A faulted scan task is rethrown as its aggregate exception, which ends the
                    // activity after the configuration is restored.
                    if (scanTask.Exception != null)
                    {
                        throw scanTask.Exception;
                    }

                    // If any of these states is on the result after the scan, no fit is attempted
                    // and the remaining face is skipped.
                    if (CurrentResult.State == ResultState.DistanceMeasureFailed
                        || CurrentResult.State == ResultState.TiltMeasureFailed
                        || CurrentResult.State == ResultState.Cancelled
                        || CurrentResult.State == ResultState.BlockageDetected
                        || CurrentResult.State == ResultState.TruncatedScanBlockingDetected)
                    {
                        break;
                    }

                    // The fit runs on the points the target observer collected for this face, read
                    // as intensity, distance and polar data.
                    using (new TraceBlock("Target Fitting"))
                    {
                        Context.ActivityState.Set(ScanControlState.TargetScanFit, true);

                        this.CurrentProgress.ResetTaskProgress(Activity.Id, null, null);
                        this.CurrentProgress.SetControlFlags(Progress.ControlFlags.None);

                        double fitError;
                        double fitConfidence;
                        var targetFit = this.ScanControl.TargetFitModule.FindTargetCenter(
                            observer.ScanData,
                            BinaryType.IntensityDistancePolar,
                            targetType,
                            Algorithm.TargetFitModule.TargetScanType.FineScan2,
                            null,
                            out fitError,
                            out fitConfidence);

                        Context.ActivityState.Clear(ScanControlState.TargetScanFit);

                        // A failed fit sets TargetNotFound and stops the face loop, so the
                        // per-face fields of this face stay unset.
                        if (targetFit == null)
                        {
                            Tracer.TraceEvent(TraceEventType.Information, 0, "Fitting failed for face {0}", face);
                            CurrentResult.State = ResultState.TargetNotFound;
                            break;
                        }

                        // The thresholds (fit error above 0.002, confidence below 0.85) only raise
                        // the trace level to Warning; they do not change the result state.
                        Tracer.TraceEvent(fitError > 0.002 ? TraceEventType.Warning : TraceEventType.Information, 0, "Fit Error {0:F4}", fitError);
                        Tracer.TraceEvent(fitConfidence < 0.85 ? TraceEventType.Warning : TraceEventType.Information, 0, "Fit Confidence {0:F4}", fitConfidence);

                        // Fit values go to the FaceI or FaceII fields, which the post checks
                        // compare after the loop.
                        if (face == Face.Face1)
                        {
                            this.CurrentResult.MeasuredCenterFaceI = targetFit.Center;
                            this.CurrentResult.NormalVectorFaceI = targetFit.Normal;
                            this.CurrentResult.PlaneDistanceFaceI = targetFit.Distance;
                            this.CurrentResult.TargetRotationFaceI = targetFit.Orientation;
                        }
                        else
                        {
                            this.CurrentResult.MeasuredCenterFaceII = targetFit.Center;
                            this.CurrentResult.NormalVectorFaceII = targetFit.Normal;
                            this.CurrentResult.PlaneDistanceFaceII = targetFit.Distance;
                            this.CurrentResult.TargetRotationFaceII = targetFit.Orientation;
                        }

                        // Get real location of the target center ( converted back from the analyzed face )

                        var targetCenter = this.ScanControl.KinModule.LaserAndTiltBackward(targetFit.Center, face);

                        // The center converted back with LaserAndTiltBackward for this face is
                        // used only for tracing, not stored in the result.
                        Tracer.TraceEvent(
                            TraceEventType.Information,
                            0,
                            "Target Center {0} => {1} {2}",
                            targetFit.Center,
                            targetFit.Center.Direction,
                            Distance.FromMeters(targetFit.Center.Distance));
                        Tracer.TraceEvent(TraceEventType.Verbose, 0, "Target Normal {0} Orientation {1}", targetFit.Normal, targetFit.Orientation);

                        Tracer.TraceEvent(TraceEventType.Verbose, 0, "Target Center {0}", targetCenter);
                    }

                    // Reads back the center just stored for this face; it is null only if the fit
                    // returned no center.
                    var currentCenter = face == Face.Face1
                        ? this.CurrentResult.MeasuredCenterFaceI
                        : this.CurrentResult.MeasuredCenterFaceII;

                    #region Measurement of raw tilt at target

                    // Tilt on this position.
                    if (currentCenter != null)
                    {
                        // Before reading, the laser is moved to the fitted center direction in
                        // this face with the Actual, Tel and Fine move modes, so the raw tilt is
                        // sampled at the target.
                        using (new TraceBlock("Measuring tilt"))
                        {
                            // preMoveTel
                            this.SensorControl.MoveLaser(
                                currentCenter.Direction,
                                face,
                                MoveModes.Actual | MoveModes.Tel | MoveModes.Fine);

                            // Raw tilt is used because compensation is off. The trace uses Warning
                            // level so the reading shows even at low trace settings.
                            Tilt tilt = this.ScanControl.TiltSensor.RawTilt.Value;
                            Tracer.TraceEvent(
                                TraceEventType.Warning,
                                0,
                                "MeasuredTilt: Target {0}, L = {1}, C = {2}, Az = {3}.",
                                CurrentResult.Name,
                                Angle.FromRadian(tilt.Length),
                                Angle.FromRadian(tilt.Cross),
                                Angle.FromRadian(tilt.Azimuth));
                            // An invalid tilt sets TiltMeasureFailed and leaves the face loop;
                            // Face2 is not scanned after a Face1 failure.
                            if (!tilt.Valid)
                            {
                                Tracer.TraceEvent(TraceEventType.Information, 0, "Tilt measurement failed for face {0}", face);
                                CurrentResult.State = ResultState.TiltMeasureFailed;
                                break;
                            }

                            if (face == Face.Face1)
                            {
                                this.CurrentResult.RawTiltAtTargetCenterFaceI = tilt;
                            }
                            else
                            {
                                this.CurrentResult.RawTiltAtTargetCenterFaceII = tilt;
                            }

                            Tracer.TraceEvent(TraceEventType.Information, 0, "Raw tilt {0} for face {1}", tilt, face);

                            // The corrected tilt is read only when verbose tracing is enabled, and
                            // only for the log.
                            if (Tracer.Switch.ShouldTrace(TraceEventType.Verbose))
                            {
                                var correctedTilt = this.ScanControl.TiltSensor.Tilt.Value;
                         
                                Tracer.TraceEvent(TraceEventType.Verbose, 0, "Corrected tilt {0} for face {1}", correctedTilt, face);
                            }
                        }
                    }
                    #endregion
                }
            }

            #endregion Scan Targeted Areas
            }
            finally
            {
                // Reapplies the configuration saved before compensation was turned off, on normal
                // completion, break or exception.
                this.ScanControl.ApplyConfiguration(currentConfig);
            }

            #region Results Cleanup + Post Checks

            // Derives the result center coordinates from the per-face data and the setup; it runs
            // even after a failed face.
            CurrentResult.UpdateCenterCoordinates(this.Context.Setup);

            if (this.CurrentResult.Center != null)
            {
                Tracer.TraceEvent(TraceEventType.Information, 0, "Target Center {0}", this.CurrentResult.Center);
            }

            // Deviations are computed only when both faces produced a center, so they stay unset
            // when the loop ended early.
            if (this.CurrentResult.MeasuredCenterFaceI != null && this.CurrentResult.MeasuredCenterFaceII != null)
            {
                // Straight-line distance between the two face centers. For example, centers (1, 0,
                // 0) and (1, 0.003, 0.004) give sqrt(0.003² + 0.004²) = 0.005.
                this.CurrentResult.TwoFaceDeviationInDistance = Math.Sqrt(
                    Math.Pow(this.CurrentResult.MeasuredCenterFaceI.X - this.CurrentResult.MeasuredCenterFaceII.X, 2) +
                    Math.Pow(this.CurrentResult.MeasuredCenterFaceI.Y - this.CurrentResult.MeasuredCenterFaceII.Y, 2) +
                    Math.Pow(this.CurrentResult.MeasuredCenterFaceI.Z - this.CurrentResult.MeasuredCenterFaceII.Z, 2));

                Tracer.TraceEvent(
                    TraceEventType.Information,
                    0,
                    "Deviation of Centers {0}",
                    Distance.FromMeters(this.CurrentResult.TwoFaceDeviationInDistance.Value));

                // Both centers are turned into polar angles so the face difference can also be
                // given as angles.
                var cartFace1 = AngleFunctions.Cartesian2Polar(
                    this.CurrentResult.MeasuredCenterFaceI.X,
                    this.CurrentResult.MeasuredCenterFaceI.Y,
                    this.CurrentResult.MeasuredCenterFaceI.Z);

                var az1 = cartFace1.Item1;
                var el1 = cartFace1.Item2;

                var cartFace2 = AngleFunctions.Cartesian2Polar(
                    this.CurrentResult.MeasuredCenterFaceII.X,
                    this.CurrentResult.MeasuredCenterFaceII.Y,
                    this.CurrentResult.MeasuredCenterFaceII.Z);

                var az2 = cartFace2.Item1;
                var el2 = cartFace2.Item2;

                // The azimuth difference is made signed, then scaled by the cosine of the Face1
                // elevation, so it becomes an arc across the sphere. For example, a 0.02 rad
                // azimuth difference at 60° elevation gives 0.02 × 0.5 = 0.01 rad.
                var azimuthDeviation = Math.Abs(AngleHelper.ConvertToSignedRadian(az1 - az2) * Math.Cos(el1));

                Tracer.TraceEvent(TraceEventType.Information, 0, "Deviation of Centers Azimuth {0}", Angle.FromRadian(azimuthDeviation));
                this.CurrentResult.TwoFaceDeviationInAzimuth = azimuthDeviation;

                // The elevation deviation is the absolute difference of the two elevation angles,
                // with no scaling.
                var elevationDeviation = Math.Abs(el1 - el2);

                Tracer.TraceEvent(TraceEventType.Information, 0, "Deviation of Centers Elevation {0}", Angle.FromRadian(elevationDeviation));
                this.CurrentResult.TwoFaceDeviationInElevation = elevationDeviation;
            }
            #endregion
        }

        /// <summary>
        /// Gets the guessed target center.
        /// </summary>
        /// <param name="activity">CalibrationAndAlignmentTargetScan activity.</param>
        /// <param name="context">Context.</param>
        /// <returns>Guessed target center.</returns>
        private static SensorVector GuessTargetCenter(CaATargetScan activity, ExecutionContext context)
        {
            // A positive guess distance means a full three-dimensional guess, which only needs to
            // be transformed into sensor coordinates.
            if (activity.GuessCenter.Distance > 0)
            {
                return context.Setup.Transform(activity.GuessCenter);
            }

            Distance distance = Distance.Zero;

            // A target Id containing "_2" takes its starting distance from a related target whose
            // Id starts with this Id with "_2" removed. For example, "T1_2" looks for Ids starting
            // with "T1".
            string val = activity.Target.Id;
            if (val.Contains("_2"))
            {
                distance = GetDistance(val.Replace("_2", string.Empty), context);
                // The activity's own GuessCenter is overwritten with the found distance. A
                // non-zero distance then makes the caller skip the separate distance measurement.
                activity.GuessCenter = Vector.FromDirDist(activity.GuessCenter.Direction, distance);
            }

            // When no distance was found, the returned vector has a zero distance, which leads the
            // caller to measure it first.
            return new SensorVector(context.Setup.Transform(activity.GuessCenter.Direction), distance);
        }

        /// <summary>
        /// Gets the distance.
        /// </summary>
        /// <param name="targetTypeName">Target Type Name.</param>
        /// <param name="context">Execution context.</param>
        /// <returns>Measured distance of a matching target, or zero.</returns>
        private static Distance GetDistance(string targetTypeName, ExecutionContext context)
        {
            // Checks matching activities of the group in group order and returns the first one
            // with a stored CaATargetScanResult whose measured center has a positive distance.
            foreach (var activity in context.ActivityGroup.Activities.OfType<CaATargetScan>().Where(activity => activity.Target.Id.StartsWith(targetTypeName)))
            {
                Result result;
                if (context.CurrentResults.TryGetValue(activity.Id, out result))
                {
                    var secondResult = result as CaATargetScanResult;
                    if (secondResult != null)
                    {
                        if (secondResult.MeasuredCenter != null && secondResult.MeasuredCenter.Distance > 0)
                        {
                            return Distance.FromMeters(secondResult.MeasuredCenter.Distance);
                        }
                    }
                }
            }
            // Zero signals that no related target has a usable measured distance yet.
            return Distance.Zero;
        }
    }
}
