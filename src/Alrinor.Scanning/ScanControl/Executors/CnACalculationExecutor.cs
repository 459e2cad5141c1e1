/*
 * Turns a check-and-adjust activity into a calculator run. It resets the calculator, then adds
 * each target's measured center and raw tilt for every face it was measured in, and sets the
 * second station when there is one. It then copies the activity's check flags and runs
 * CalculateCaA. The calculator's outputs, plus the tilt indices from the kinematic module, go into
 * the result. Each AddTarget is also traced as text shaped like the matching C# call.
 */
namespace Alrinor.Scanning.ScanControl.Executors
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using Alrinor.Scanning.Algorithm.CheckAndAdjust;
    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.Hardware;

    /// <summary>
    /// Executor for the <see cref="CaACalculation"/> activity.
    /// </summary>
    class CnACalculationExecutor : ActivityExecutor<CaACalculation, CaACalculationResult>
    {
        /// <summary>
        /// Collects the targets and performs the adjustment.
        /// </summary>
        private readonly ICheckAndAdjustCalculator checkAndAdjustCalculator;
        /// <summary>
        /// Read only at the end, for the tilt indices at base temperature.
        /// </summary>
        private readonly IPointKinModule pointKinModule;

        /// <summary>
        /// Initializes a new instance of the <see cref="CnACalculationExecutor"/> class.
        /// </summary>
        /// <param name="scanControl">The scan control.</param>
        /// <param name="activity">The CaA Calculation activity.</param>
        /// <param name="context">The execution context.</param>
        /// <param name="kinModule">The Kinematic module.</param>
        /// <param name="caACalculator">The CaA calculator to add the data for calculation.</param>
        /// <param name="tiltSensor">The tilt sensor.</param>
        /// <param name="sensorControl">The sensor control.</param>
        public CnACalculationExecutor(ScanControl scanControl, Activity activity, ExecutionContext context, IPointKinModule kinModule, ICheckAndAdjustCalculator caACalculator, ITiltSensor tiltSensor, ISensorControl sensorControl)
            : base(activity, context, tiltSensor, sensorControl)
        {
            this.ScanControl = scanControl;
            this.CurrentResult = new CaACalculationResult(activity.Id, DateTime.Now);
            this.pointKinModule = kinModule;
            this.checkAndAdjustCalculator = caACalculator;
        }

        /// <summary>
        /// The activity procedure
        /// </summary>
        protected override void RunActivityProcedure()
        {
            // Clears whatever an earlier run added, so only this activity's targets are used.
            this.checkAndAdjustCalculator.Reset();
            // The id goes up once per entry of Targets, not once per target. For example, two
            // setups of three targets each get ids 1, 1, 1, 2, 2, 2.
            var targetId = 1;

            foreach (var setup in this.Activity.Targets)
            {
                foreach (var caATargetResult in setup)
                {
                    var targetName = caATargetResult.Name;
                    // A target with no raw tilt for either face is skipped entirely. Only the
                    // tilts are checked for null here, not the measured centers.
                    if (caATargetResult.RawTiltAtTargetCenterFaceI != null || caATargetResult.RawTiltAtTargetCenterFaceII != null)
                    {
                        if ((caATargetResult.Face & Alrinor.Scanning.Face.Face1) != 0)
                        {
                            var currentTilt = caATargetResult.RawTiltAtTargetCenterFaceI ?? caATargetResult.RawTiltAtTargetCenterFaceII;
                            // The traced call shows 0 as the second tilt argument, the tilt values
                            // to nine decimals and the temperature to three.
                            this.Tracer.TraceInformation(
                                "calculator.AddTarget({0}, \"{1}\", {2}, SensorVector.FromXYZ({3}, {4}, {5}), new Tilt({6}, {7}, {8:F9}, {9:F9}, {10:F9}), {11:F3});",
                                targetId,
                                targetName,
                                "Face.I",
                                caATargetResult.MeasuredCenterFaceI.X,
                                caATargetResult.MeasuredCenterFaceI.Y,
                                caATargetResult.MeasuredCenterFaceI.Z,
                                currentTilt.Valid ? "Tilt.Statuses.Ok" : "Tilt.Statuses.OutOfMeasRange",
                                0,
                                currentTilt.Length,
                                currentTilt.Cross,
                                currentTilt.Azimuth,
                                caATargetResult.Temperature);
                            this.checkAndAdjustCalculator.AddTarget(targetId, targetName, Alrinor.Scanning.Face.Face1, caATargetResult.MeasuredCenterFaceI, currentTilt, caATargetResult.Temperature);
                        }

                        if ((caATargetResult.Face & Alrinor.Scanning.Face.Face2) != 0)
                        {
                            var currentTilt = caATargetResult.RawTiltAtTargetCenterFaceII ?? caATargetResult.RawTiltAtTargetCenterFaceI;

                            this.Tracer.TraceInformation(
                                "calculator.AddTarget({0}, \"{1}\", {2}, SensorVector.FromXYZ({3}, {4}, {5}), new Tilt({6}, {7}, {8:F9}, {9:F9}, {10:F9}), {11:F3});",
                                targetId,
                                targetName,
                                "Face.II",
                                caATargetResult.MeasuredCenterFaceII.X,
                                caATargetResult.MeasuredCenterFaceII.Y,
                                caATargetResult.MeasuredCenterFaceII.Z,
                                currentTilt.Valid ? "Tilt.Statuses.Ok" : "Tilt.Statuses.OutOfMeasRange",
                                0,
                                currentTilt.Length,
                                currentTilt.Cross,
                                currentTilt.Azimuth,
                                caATargetResult.Temperature);
                            this.checkAndAdjustCalculator.AddTarget(
                                targetId,
                                targetName,
                                Alrinor.Scanning.Face.Face2,
                                caATargetResult.MeasuredCenterFaceII,
                                currentTilt,
                                caATargetResult.Temperature);
                        }
                    }
                }

                targetId++;
            }

            // The second station is optional. Without it SetSecondStationSetup is not called after
            // the Reset.
            if (this.Activity.StationTwoSetup != null)
            {
                var secondStationCoordinate = this.Activity.StationTwoSetup.Setup.StationPoint.CurrentCoordinate;
                this.Tracer.TraceInformation($"var seconStationPoint = Coordinate.FromEastingNorthingHeight(CoordinateType.SetupCalculated, {secondStationCoordinate.Easting}, {secondStationCoordinate.Northing}, {secondStationCoordinate.Height})");
                this.Tracer.TraceInformation($"const double orientation = {this.Activity.StationTwoSetup.Setup.Orientation}");

                this.checkAndAdjustCalculator.SetSecondStationSetup(secondStationCoordinate, this.Activity.StationTwoSetup.Setup.Orientation);
            }

            // Adds a fixed two-second wait on the executing thread to every run.
            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(2));
            // Both check flags are set after all targets are added and before CalculateCaA reads
            // the calculator.
            this.checkAndAdjustCalculator.IntermediateCheckSucceeded = this.Activity.IntermediateCheckSucceeded;
            this.checkAndAdjustCalculator.OverallCheckSucceeded = this.Activity.OverallCheckSucceeded;

            var calculatedResults = this.checkAndAdjustCalculator.CalculateCaA(out var checkEvaluationQualityFailed, out var significantParameterChangeDetected, out var sigma0, out var calculatedStation2Setup, out var residuals, out var calculateCenters);

            // ToDictionary throws ArgumentException if two calculated parameters share a Type.
            this.CurrentResult.CalculatedAngularParameters = calculatedResults.ToDictionary(d => d.Type);
            this.CurrentResult.CheckEvaluationQualityFailed = checkEvaluationQualityFailed;
            this.CurrentResult.SignificantParameterChangeDetected = significantParameterChangeDetected;
            this.CurrentResult.Residuals = residuals;
            this.CurrentResult.Sigma0 = sigma0;
            this.CurrentResult.CalculatedStation2Setup = calculatedStation2Setup;
            // These indices come from the kinematic module's correction parameters, not from the
            // calculator's output.
            this.CurrentResult.LenIdx = this.pointKinModule.CorrectionParameters.lenIdxAtBaseTemperature;
            this.CurrentResult.CroIdx = this.pointKinModule.CorrectionParameters.croIdxAtBaseTemperature;
            this.CurrentResult.TargetCentersAfterCaA = calculateCenters;
            // Success is set only if everything above returned. There is no catch here, so an
            // exception leaves the state unset and propagates.
            this.CurrentResult.State = ResultState.Success;
        }
    }
}
