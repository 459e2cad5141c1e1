namespace Alrinor.Scanning.ScanControl.Executors
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using Alrinor.Scanning.Algorithm.TargetFitModule;
    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.Hardware;
    using Alrinor.Scanning.Measurement;

    /// <summary>
    /// Base class of all target scan executor.
    /// </summary>
    /// <typeparam name="TActivity">Type of scanning activity</typeparam>
    /// <typeparam name="TResult">Type of scanning result</typeparam>
    internal abstract class TargetScanExecutorBase<TActivity, TResult>
        : ScanExecutorBase<TActivity, TResult>
        where TActivity : TargetScan
        where TResult : TargetScanResult
    {
        /// <summary>
        /// The target fit module
        /// </summary>
        protected readonly ITargetFitModule TargetFitModule;

        /// <summary>
        /// Initializes a new instance of the <see cref="TargetScanExecutorBase&lt;TActivity, TResult&gt;"/> class.
        /// </summary>
        /// <param name="scanControl">Scan control instance</param>
        /// <param name="activity">The activity.</param>
        /// <param name="context">The execution context.</param>
        /// <param name="tiltSensor">Tilt sensor.</param>
        /// <param name="sensorControl">Sensor Control.</param>
        /// <param name="scannerType">Type of the scanner.</param>
        /// <param name="targetFitModule">The target fit module</param>
        /// <param name="currentLivePreview">CurrentLivePreview</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected TargetScanExecutorBase(
            ScanControl scanControl,
            Activity activity,
            ExecutionContext context,
            ITiltSensor tiltSensor,
            ISensorControl sensorControl,
            ScannerType scannerType,
            ITargetFitModule targetFitModule,
            ICurrentLivePreview currentLivePreview)
            : base(scanControl, activity, context, tiltSensor, sensorControl, scannerType, currentLivePreview)
        {
            this.TargetFitModule = targetFitModule;
        }

        /// <summary>
        /// Measures the target center distance.
        /// </summary>
        /// <param name="rangeScanMode">The range scan mode.</param>
        /// <param name="guessCenter">The guess center of target.</param>
        /// <param name="face">The measurement face.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="tiltEnabled">if set to <c>true</c> [tilt enabled].</param>
        /// <param name="abortOnTiltOutOfRange">if set to <c>true</c> [abort on tilt out of range].</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="activityId">The activity Id.</param>
        /// <returns>Measured target center distance, or <c>null</c> if distance is too close, that target appears
        /// too big.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Distance? MeasureTargetCenterDistance(
            RangeScanMode rangeScanMode,
            SensorVector guessCenter,
            Face face,
            TargetType targetType,
            bool tiltEnabled,
            bool abortOnTiltOutOfRange,
            ICancellationTokenEx cancellationToken,
            Guid activityId)
        {
            // Wait until sensor is in High state.
            this.SensorControl.WaitForState(SensorControlState.High, 15000, cancellationToken);

            // Distance measurement window and resolution calculation.
            var tempFace = face == Face.Face2 ? Face.Face2 : Face.Face1;

            using (new TraceBlock("Distance Measurement Scan"))
            {
                Context.ActivityState.Set(ScanControlState.CoarseScanCollecting, true);
                var quality = rangeScanMode == RangeScanMode.TargetNominal
                                  ? QualityType.Nominal
                                  : QualityType.Coarse;
                SensorWindow window;
                int numAz, numEl;
                this.TargetFitModule.GetRangeScanParameter(
                    this.ScannerType,
                    guessCenter,
                    targetType,
                    TargetScanType.DistanceMeasurement,
                    rangeScanMode,
                    ref quality,
                    out window,
                    out numAz,
                    out numEl);
                var scanParameter = this.SensorControl.GetRangeScanParameter(
                    window,
                    tempFace,
                    numAz,
                    numEl,
                    tiltEnabled,
                    null,
                    quality,
                    rangeScanMode,
                    null,
                    default(RangeFilter),
                    true,
                    false);
                if (scanParameter == null)
                {
                    throw new Exception("Invalid CoarseScan Parameter");
                }

                Tracer.TraceEvent(
                    TraceEventType.Verbose,
                    0,
                    "Target center distance scan Window: {0} Resolution:{1}x{2}",
                    scanParameter.Window,
                    scanParameter.NumOfRequestedAz,
                    scanParameter.NumEl);

                // Initialize complex progress of distance measurement scan.
                ((Progress)this.CurrentProgress).SetControlFlags(Progress.ControlFlags.None);
                this.CurrentProgress.ResetTaskProgress(activityId,
                    scanParameter.NumOfFrontScanLines + scanParameter.NumOfBackScanLines,
                    scanParameter.EstimatedTime);

                // Create and register task an scan observers for complex progress.
                var targetScanLineObserver = new TargetScanLineObserver(
                    scanParameter.NumOfFrontScanLines + scanParameter.NumOfBackScanLines,
                    scanParameter.NumEl,
                    scanParameter.NumberOfReturns);

                // Initialize live preview and scan preview observers.
                this.CurrentLivePreview.CurrentPreview = LivePreviewFactory.Create(null, true);
                var scanPreviewObserver = ScanPreviewObserverFactory.Create(
                    this.CurrentLivePreview.CurrentPreview,
                    scanParameter,
                    Face.Face1,
                    1);

                var observer = new MultiplexScanLineObserver(targetScanLineObserver, scanPreviewObserver);
                var task = SensorControl.StartScan(scanParameter, (Progress)CurrentProgress, cancellationToken, observer);
                this.WaitForScanOrImaging(task, tiltEnabled, tiltEnabled && abortOnTiltOutOfRange);
                Context.ActivityState.Clear(ScanControlState.CoarseScanCollecting);
                if (task.Exception != null)
                {
                    throw task.Exception;
                }

                // Distance calculation needed.
                Context.ActivityState.Set(ScanControlState.CoarseScanProcessingPointData, true);
                double deltaAz, deltaEl;
                var targetScanSurface = TargetFitModule.FindTargetCenter(
                    targetScanLineObserver.ScanData,
                    BinaryType.IntensityDistancePolar,
                    targetType,
                    TargetScanType.DistanceMeasurement,
                    guessCenter,
                    out deltaAz,
                    out deltaEl);
                Context.ActivityState.Clear(ScanControlState.CoarseScanProcessingPointData);
                Context.ActivityState.Set(ScanControlState.CoarseScanCollecting, true);

                // Validation of the result of target fit.
                if (targetScanSurface != null)
                {
                    // Reset complex progress from distance measurement to coarse scan.
                    this.CurrentProgress.ResetTaskProgress(activityId);
                    ((Progress)this.CurrentProgress).SetControlFlags(Progress.ControlFlags.None);

                    if (deltaAz < 0.004)
                    {
                        var distance = Distance.FromMeters(targetScanSurface.Center.Distance);
                        Tracer.TraceEvent(TraceEventType.Verbose, 0, "Target center distance: {0}", distance);
                        return distance;
                    }
                }
            }

            Tracer.TraceEvent(TraceEventType.Information, 0, "Failed to determine the target center distance");
            return null;
        }
    }
}
