namespace Alrinor.Scanning.ScanControl.Executors
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Data;

    /// <summary>
    /// An executor that calibrates the fine index of the tilt sensor.
    /// </summary>
    internal class CaATiltCalibrationExecutor : ActivityExecutor<CaATiltCalibration, CaATiltCalibrationResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CaATiltCalibrationExecutor"/> class.
        /// </summary>
        /// <param name="scanControl">The scan control.</param>
        /// <param name="activity">The activity.</param>
        /// <param name="context">The context.</param>
        /// <param name="tiltSensor">The tilt sensor.</param>
        /// <param name="sensorControl">The sensor control.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CaATiltCalibrationExecutor(ScanControl scanControl, Activity activity, ExecutionContext context, Hardware.ITiltSensor tiltSensor, ISensorControl sensorControl)
            : base(activity, context, tiltSensor, sensorControl)
        {
            this.ScanControl = scanControl;
            this.CurrentResult = new CaATiltCalibrationResult(activity.Id, DateTime.Now);
        }

        /// <summary>
        /// Calibrates the tilt sensor and stores the calibrated parameters in the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void RunActivityProcedure()
        {
            this.Context.ActivityState.Set(ScanControlState.CalibratingTiltSensor, true);
            this.CurrentResult.CalibratedTiltParameters = new Dictionary<CaAKinematicParameter.ParameterType, CaAKinematicParameterWithQuality>();
            try
            {
                double longitudinalIndex;
                double transversalIndex;
                this.SensorControl.CalibrateTiltSensorFineIndex(out longitudinalIndex, out transversalIndex);

                this.CurrentResult.CalibratedTiltParameters.Add(
                    CaAKinematicParameter.ParameterType.TiltLongitudinalIndex,
                    new CaAKinematicParameterWithQuality(
                        new CaAKinematicParameter(CaAKinematicParameter.ParameterType.TiltLongitudinalIndex, longitudinalIndex),
                        0));
                this.CurrentResult.CalibratedTiltParameters.Add(
                    CaAKinematicParameter.ParameterType.TiltTransversalIndex,
                    new CaAKinematicParameterWithQuality(
                        new CaAKinematicParameter(CaAKinematicParameter.ParameterType.TiltTransversalIndex, transversalIndex),
                        0));
                this.CurrentResult.State = ResultState.Success;
            }
            catch (Exception)
            {
                this.CurrentResult.State = ResultState.Error;
                throw;
            }

            this.Context.ActivityState.Clear(ScanControlState.CalibratingTiltSensor);
        }
    }
}
