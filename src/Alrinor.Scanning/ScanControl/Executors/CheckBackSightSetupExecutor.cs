/*
 * Runs a check-backsight step: registers the result with the control scan store when there is one,
 * then finds the target scan named by the first backsight definition. If that target measurement
 * succeeded, it recalculates the context setup from it and copies the new setup to the result.
 * Either way it ends by writing one Backsight entry with the station coordinate, the target center
 * and how far the orientation moved. The recalculated setup is written back to Context.Setup, so
 * it replaces the setup held by the shared execution context.
 */
namespace Alrinor.Scanning.ScanControl.Executors
{
    using System;
    using System.Diagnostics;
    using Alrinor.Scanning.Algorithm.SetupModule;
    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.Hardware;

    /// <summary>
    /// Executor for <see cref="CheckBacksightSetup"/>.
    /// </summary>
    class CheckBackSightSetupExecutor : SetupExecutorBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckBackSightSetupExecutor"/> class.
        /// </summary>
        /// <param name="scanControl">The scan control.</param>
        /// <param name="activity">The CheckBackSightSetup activity.</param>
        /// <param name="context">The execution context.</param>
        /// <param name="setupCalculator">The setup calculator.</param>
        /// <param name="tiltSensor">The tilt sensor.</param>
        /// <param name="sensorControl">The sensor control.</param>
        public CheckBackSightSetupExecutor(ScanControl scanControl, Activity activity, ExecutionContext context, ISetupCalculator setupCalculator, ITiltSensor tiltSensor, ISensorControl sensorControl)
            : base(scanControl, activity, context, setupCalculator, tiltSensor, sensorControl)
        {
        }

        /// <summary>
        /// The activity procedure.
        /// </summary>
        protected override void RunActivityProcedure()
        {
            this.CurrentProgress.ResetTaskProgress(this.Activity.Id);
            this.CurrentProgress.SetControlFlags(Alrinor.Scanning.Progress.ControlFlags.None);

            if (this.Context.ControlScanStore != null)
            {
                // The RegisterResultToControlScanStore flag is raised only around
                // PrepareTaskResult, and that call's return value becomes the result name.
                this.Context.ActivityState.Set(ScanControlState.RegisterResultToControlScanStore, true);
                this.CurrentResult.Name = this.Context.ControlScanStore.PrepareTaskResult(this.CurrentResult);
                this.Context.ActivityState.Clear(ScanControlState.RegisterResultToControlScanStore);
            }

            // Only the first backsight definition is used, and an empty collection throws here.
            var calcSetup = this.Activity.BacksightDefinitions[0];
            var targetScanResult = TryGetResultById(calcSetup.TargetScanActivityId, this.Context, this.Activity);

            if (targetScanResult == null)
            {
                throw new Exception("No valid Target Scan");
            }

            // The orientation is captured before any recalculation so that orientationDiff can
            // measure the change. For example, 100.00 before and 99.95 after gives 0.05. If the
            // target scan failed, the setup is left as it was and the difference comes out as 0.
            var orientation = this.Context.Setup.Orientation;

            if (targetScanResult.TargetScanResultState == TargetScanResultState.MeasurementSucceeded)
            {
                // The target scan's center coordinates are updated from the new setup before that
                // setup is copied to the result.
                this.Context.Setup = this.SetupCalculator.CalculateCheckBacksight(this.Context.Setup, targetScanResult, calcSetup.OrgCoordinate);
                targetScanResult.UpdateCenterCoordinates(this.Context.Setup);
                this.CurrentResult.Setup = this.Context.Setup;

                this.Tracer.TraceInformation($"CurrentSetup changed to { this.Context.Setup.Name} ({ this.Context.Setup.Method} - Station { this.Context.Setup.StationPoint.Name} - Orientation { this.Context.Setup.Orientation:0.00})");
            }
            else
            {
                this.Tracer.TraceEvent(TraceEventType.Warning, 0, "TargetScan BAD - No Setup Calculation");
                // This case does not throw: the result is marked as an error and a backsight entry
                // is still written below.
                this.CurrentResult.State = ResultState.Error;
            }

            var orientationDiff = orientation - this.Context.Setup.Orientation;

            // The fourth argument is true only when CurrentResult.Setup is non-null, which the
            // success branch ensures.
            var result = new[] { new Backsight(this.Context.Setup.StationPoint.CurrentCoordinate, targetScanResult, targetScanResult.Center, this.CurrentResult.Setup != null, calcSetup.OrgCoordinate, orientationDiff) };
            this.CurrentResult.Backsights = result;
        }
    }
}
