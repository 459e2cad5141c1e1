namespace Alrinor.Scanning.ScanControl.Executors
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using Alrinor.Scanning.Algorithm.TargetFitModule;
    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.Hardware;
    using Alrinor.Scanning.Measurement;

    /// <summary>
    /// Base class of all scan executor.
    /// </summary>
    /// <typeparam name="TActivity">Type of scanning activity</typeparam>
    /// <typeparam name="TResult">Type of scanning result</typeparam>
    internal abstract class ScanExecutorBase<TActivity, TResult>
        : ActivityExecutor<TActivity, TResult>
        where TActivity : Activity
        where TResult : Result
    {
        protected readonly ScanParameterValidator Validator;

        protected readonly ScannerType ScannerType;

        protected readonly ICurrentLivePreview CurrentLivePreview;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScanExecutorBase&lt;TActivity, TResult&gt;"/> class.
        /// </summary>
        /// <param name="scanControl">The scan control</param>
        /// <param name="activity">The activity.</param>
        /// <param name="context">The execution context.</param>
        /// <param name="tiltSensor">Tilt sensor.</param>
        /// <param name="sensorControl">Sensor Control.</param>
        /// <param name="scannerType">Type of the scanner.</param>
        /// <param name="currentLivePreview">CurrentLivePreview</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ScanExecutorBase(
            ScanControl scanControl,
            Activity activity,
            ExecutionContext context,
            ITiltSensor tiltSensor,
            ISensorControl sensorControl,
            ScannerType scannerType,
            ICurrentLivePreview currentLivePreview)
            : base(activity, context, tiltSensor, sensorControl)
        {
            ScanControl = scanControl;
            this.Validator = new ScanParameterValidator(scannerType);
            this.ScannerType = scannerType;
            this.CurrentLivePreview = currentLivePreview;
        }

        /// <summary>
        /// Validates the scan parameters.
        /// </summary>
        /// <param name="rangeScan">The range scan.</param>
        /// <returns>Returns ValidationStatus</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ValidationStatus ValidateRangeScanParameters(RangeScan rangeScan)
        {
            if (rangeScan.Distance < 0.0)
            {
                return ValidationStatus.InvalidDistance;
            }

            // Reject too small windows.  Force a reasonable window estimate.
            if (!this.IsAllowed(rangeScan.Window)
                || rangeScan.NumAz < 2
                || rangeScan.NumEl < 2)
            {
                return ValidationStatus.InvalidWindow;
            }

            if (rangeScan.NumEl > 65535)
            {
                return ValidationStatus.TooManyVerticalLines;
            }

            if (rangeScan.NumAz > 655350)
            {
                return ValidationStatus.TooManyHorizontalLines;
            }

            try
            {
                this.GetMachineScanParameter(rangeScan);
            }
            catch (SensorException e)
            {
                switch (e.ErrorCode)
                {
                    case 1812:
                        return ValidationStatus.BeamInFullsizePrism;
                    case 1813:
                        return ValidationStatus.BeamHitFullsizePrism;
                    default:
                        Tracer.TraceException(e);
                        return ValidationStatus.ScannerError;
                }
            }
            catch (Exception e)
            {
                Tracer.TraceException(e);
                throw;
            }

            return ValidationStatus.Valid;
        }

        /// <summary>
        /// Gets the machine scan parameter.
        /// </summary>
        /// <param name="rangeScan">The range scan.</param>
        /// <returns>Scan parameter</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Alrinor.Scanning.ScanParameter GetMachineScanParameter(RangeScan rangeScan)
        {
            // Begin scan parameter validation.  GetRangeScanParameter() will do all 
            // verifications need in this function.
            if (this.ScanControl != null)
            {
                return this.ScanControl.GetRangeScanParameter(rangeScan);
            }

            return null;
        }

        /// <summary>
        /// Determines whether the window meets the minimum requirement of about 1 arc-minute × 1 arc-minute.
        /// </summary>
        /// <param name="window">Measurement window</param>
        /// <returns>Returns true if window is larger or equal to the minimum scan window</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsAllowed(HxWindow window)
        {
            Angle minWindow = Angle.FromDegreeMinSec(0, 1, 0); // about 1 arc-minute × 1 arc-minute
            if (Angle.FromRadian(window.DeltaAz) < minWindow
                || Angle.FromRadian(window.DeltaEl) < minWindow)
            {
                Tracer.TraceEvent(TraceEventType.Verbose, 0, "Window is too small to give a proper estimation");
                return false;
            }

            return true;
        }
    }
}
