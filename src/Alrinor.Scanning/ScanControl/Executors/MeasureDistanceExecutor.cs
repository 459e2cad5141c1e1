/*
 * Runs a distance measurement by range-scanning a small window around the activity's direction and
 * turning the returns into a MeasureDistanceResult. RunActivityProcedure waits for the instrument,
 * transforms the direction through the setup and calls DistanceMeasurement. That method picks
 * quality and window size from RangeScanMode and the fiber laser feature, starts the scan and
 * reads SensorVectors from a DistanceScanLineObserver. The vectors go back through the setup
 * transform into CurrentResult.CalculateDirection. The MeasureDistance and MeasureTargetCenter
 * activity-state flags bracket the outer and inner phases.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Threading.Tasks;

using System.Collections.Generic;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.Hardware;


using Alrinor.Scanning;

namespace Alrinor.Scanning.ScanControl.Executors
{
    internal class MeasureDistanceExecutor : ActivityExecutor<MeasureDistance, MeasureDistanceResult>
    {
       /// <summary>
       /// Constructor without Interferometer support
       /// </summary>
       public MeasureDistanceExecutor(ScanControl scanControl, Activity activity, ExecutionContext context,
         ITiltSensor tiltSensor, ISensorControl sensorControl)
         : base(activity, context, tiltSensor, sensorControl)
        {
            ScanControl = scanControl;
            // Each executor gets a fresh result id, linked to the context, project, setup and
            // activity ids and stamped with local time.
            CurrentResult = new MeasureDistanceResult(Guid.NewGuid(), Context.Id,
              Context.Setup.ProjectId, Context.Setup.Id, activity.Id, DateTime.Now);
            CurrentResult.EnvironmentalCorrection = Activity.EnvironmentalCorrection;
        }

        protected override void RunActivityProcedure()
        {
            // Progress is ignored while waiting for the instrument, then reset and switched to
            // continuous before the scan starts.
            CurrentProgress.ResetTaskProgress(Activity.Id);
            CurrentProgress.SetControlFlags(Progress.ControlFlags.IgnoreProgress);

            // Blocks until the sensor reports InstrumentReadyToScan, with a 15000 timeout, and can
            // be cancelled through the context token.
            SensorControl.WaitForState(SensorControlState.InstrumentReadyToScan, 15000, Context.CancellationToken);

            var direction = Context.Setup.Transform(Activity.Direction);

            Context.ActivityState.Set(ScanControlState.MeasureDistance, true);

            CurrentProgress.ResetTaskProgress(Activity.Id);
            CurrentProgress.SetControlFlags(Progress.ControlFlags.RunContinuously);

            // Values below 1 are raised to 1, so 0 or -3 both give 1.
            int numberOfSamples = (Activity.NumberOfSamples < 1) ? 1 : Activity.NumberOfSamples;
            if (numberOfSamples > 50)
            {
                Tracer.TraceEvent(TraceEventType.Warning, 0, "Number Of Samples for Measure Distance is limited to 50");
            }

            bool fbgScanner = ScanControl.Features.HasFiberLaser;
            var vectors = DistanceMeasurement(direction, Activity.Face, fbgScanner, Context.CancellationToken, Activity.Id);

            Context.ActivityState.Clear(ScanControlState.MeasureDistance);
            if (vectors != null)
            {
                // Each sensor direction is passed through the setup transform and paired with its
                // measured distance.
                IEnumerable<Vector> data = vectors.Select(d => Vector.FromDirDist(Context.Setup.Transform(d.Direction),
                                                                                  d.Distance));

                // Materialised once so that CalculateDirection and the length in the trace see the
                // same vectors.
                var vectorArray = data as Vector[] ?? data.ToArray();
                var distances = CurrentResult.CalculateDirection(vectorArray);

                // Any distance at or below zero counts as a miss; distances within 0.01 of -2 are
                // counted separately and traced as ambiguities, so every ambiguity is also a miss.
                var numOfMisses = vectors.Where(d => d.Distance <= 0).ToArray().Count();
                var numOfAmbs = vectors.Where(d => Math.Abs(d.Distance - (-2)) < 0.01).ToArray().Count();

                Tracer.TraceEvent(TraceEventType.Information, 0, "Number of dist meas {0}/{1} (ambiguities {2}/{3})",
                    distances, vectorArray.Length, numOfAmbs, numOfMisses);

                // Success is set only when the observer returned vectors; otherwise the result
                // keeps its initial state.
                CurrentResult.State = ResultState.Success;
            }
        }

        private SensorVector[] DistanceMeasurement(SensorDirection direction, Face face, bool isFbgScanner, ICancellationTokenEx cancellationToken, Guid currActivityId)
        {
            SensorVector[] vectors;
            SensorControl.WaitForState(SensorControlState.InstrumentReadyToScan, 15000, cancellationToken);
            var task = new TraceBlock("Distance Measurement Scan");

            using (task)
            {
                //start measurement
                Face CurrentFace = (face == Face.Face2) ? Face.Face2 : Face.Face1;

                Context.ActivityState.Set(ScanControlState.MeasureTargetCenter, true);
                // Ten azimuth angles by default, 24 when the scanner has a fiber laser.
                int numberOfAzAngles = 10;
                if (isFbgScanner)
                {
                    numberOfAzAngles += 14;
                }

                // Without compensation support both tilt options are forced off, whatever the
                // configuration says.
                bool dynamicTilt = (CurrentConfiguration.TiltCompensation == TiltCompensation.Dynamic);
                bool cancelWhenTiltOutOfRange = CurrentConfiguration.CancelScanWhenTiltOutOfRange;
                if (!ScanControl.Features.IsCompensationSupported)
                {
                    dynamicTilt = false;
                    cancelWhenTiltOutOfRange = false;
                }


                // LowNoiseNarrowElField at 10 arcsec applies to any mode not listed below;
                // FARDETECTOR keeps the 10 arcsec step.
                QualityType quality = QualityType.LowNoiseNarrowElField;
                double azStepSize = AngleFunctions.ArcSec2Rad(10);
                switch (Activity.RangeScanMode)
                {
                    case RangeScanMode.FARDETECTOR:
                       quality = QualityType.FarDetector;
                          break;
                    case RangeScanMode.PRISMTEST:
                       quality = QualityType.PrismTest;
                       azStepSize = AngleFunctions.ArcSec2Rad(35);
                       break;
                    case RangeScanMode.Standard:
                       quality = QualityType.ExtendedStandard;
                       azStepSize = AngleFunctions.ArcSec2Rad(35);
                          break;
                }

                // Ten step sizes are stretched by 1/cos(El), e.g. 10 arcsec at El = 60° gives 100
                // / 0.5 = 200 arcsec.
                double elAngleStepSize = azStepSize*10.0/Math.Cos(direction.El);
                // E.g. 10 arcsec × 10 angles = 100 arcsec, or 35 arcsec × 24 angles = 840 arcsec
                // for a prism test on a fiber laser scanner.
                double azAngleStepSize = azStepSize*numberOfAzAngles;

                var window = new SensorWindow(direction, elAngleStepSize, azAngleStepSize);

                const int NumberOfElAngles = 10;

                // Determine Scan Parameter
                var param = SensorControl.GetRangeScanParameter(
                    window, CurrentFace,
                    NumberOfElAngles, numberOfAzAngles,
                    dynamicTilt,
                    null, quality, Activity.RangeScanMode,
                    null, default(RangeFilter), true, false);
                Tracer.TraceEvent(TraceEventType.Information, 0, "Target center distance scan \nWindow: {0} Resolution:{1}x{2}",
                    param.Window, param.NumOfRequestedAz, param.NumEl);
                CurrentProgress.SetControlFlags(Progress.ControlFlags.RunContinuously);
                // The progress total is the sum of front and back scan lines that the sensor
                // actually planned.
                CurrentProgress.ResetTaskProgress(currActivityId, param.NumOfFrontScanLines + param.NumOfBackScanLines, param.EstimatedTime);

                // Sized from the returned parameters, not the requested counts, so it matches the
                // scan lines that arrive.
                var observer = new DistanceScanLineObserver(param.NumEl,param.NumberOfReturns);
                Task<ScanStatistics> task2000 = SensorControl.StartScan(param, (Alrinor.Scanning.Progress) CurrentProgress, cancellationToken, observer);
                try
                {
                    // Out-of-range tilt can cancel the scan only while dynamic tilt is active.
                    WaitForScanOrImaging(task2000, dynamicTilt, dynamicTilt && cancelWhenTiltOutOfRange);
                }
                finally
                {
                    // In finally, so the flag is cleared even when the wait throws or is
                    // cancelled.
                    Context.ActivityState.Clear(ScanControlState.MeasureTargetCenter);
                }

                // A faulted scan task rethrows its AggregateException here, before any vectors are
                // read from the observer.
                if (task2000.Exception != null)
                {
                    throw task2000.Exception;
                }

                vectors = observer.SensorVectors();
            }
            return vectors;
        }

        protected override void StoreResult()
        {
            
        }

        

    }
}
