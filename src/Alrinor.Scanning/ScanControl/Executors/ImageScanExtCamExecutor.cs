/*
 * Runs an external-camera imaging activity. The constructor creates the result, and
 * RunActivityProcedure transforms the window and any explicit positions through the current setup
 * to get the image positions. It then registers the result with the control scan store and starts
 * imaging on the sensor control, with a ScanImageExtCamObserver receiving the images. The method
 * blocks in WaitForScanOrImaging until imaging ends, and tilt handling is chosen from the
 * configuration. The Imaging state flag is cleared in a finally block, so it is reset even when
 * waiting throws.
 */
namespace Alrinor.Scanning.ScanControl.Executors
{
    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.Hardware;
    using System;
    using System.Diagnostics;
    using System.Linq;

    /// <summary>
    ///  Executor for <see cref="ImageScanExtCam"/> activity.
    /// </summary>
    class ImageScanExtCamExecutor : ActivityExecutor<ImageScanExtCam, ImageScanExtCamResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImageScanExtCamExecutor"/> class.
        /// </summary>
        /// <param name="scanControl">The scan control.</param>
        /// <param name="activity">The ImageScan activity.</param>
        /// <param name="context">The execution context.</param>
        /// <param name="tiltSensor">The tilt sensor.</param>
        /// <param name="sensorControl">The sensor control.</param>
        public ImageScanExtCamExecutor(ScanControl scanControl, Activity activity, ExecutionContext context, ITiltSensor tiltSensor, ISensorControl sensorControl)
            : base(activity, context, tiltSensor, sensorControl)
        {
            this.ScanControl = scanControl;
            this.CurrentResult = new ImageScanExtCamResult(Guid.NewGuid(), context.Id, context.Setup.ProjectId, context.Setup.Id, activity.Id, DateTime.Now);
            // Activity groups whose name begins with CamOri get the result name ImageCamOri. When
            // a control scan store exists, this name is later overwritten by the value
            // PrepareTaskResult returns.
            if (context.ActivityGroup.Name.StartsWith("CamOri"))
            {
                this.CurrentResult.Name = "ImageCamOri";
            }
        }

        /// <summary>
        /// Implementation of RunActivityProcedure
        /// </summary>
        protected override void RunActivityProcedure()
        {
            // Compensation is on only in Dynamic mode. Cancelling on out-of-range tilt is passed
            // to the wait only when compensation is also on.
            var enableTiltCompensation = this.CurrentConfiguration.TiltCompensation == TiltCompensation.Dynamic;
            var cancelTiltOutOfRange = this.CurrentConfiguration.CancelScanWhenTiltOutOfRange;

            this.Tracer.TraceInformation($"Setup Id:{this.Context.Setup.Id} Name:{this.Context.Setup.Name} Station Id:{this.Context.Setup.StationPoint.Id} Name:{this.Context.Setup.StationPoint.Name}");
            this.CurrentResult.CompensatorState = enableTiltCompensation;

            var window = this.CurrentSetup.Transform(this.Activity.Window);
            this.CurrentResult.Window = window;

            var integrationTime = this.Activity.IntegrationTime;
            ImagingExtCamParameter imagingParameter;

            if (this.Activity.ImagePositions != null)
            {
                // Each explicit position is transformed by the setup and taken in Face1. The
                // second and third arguments are index / 99 and index % 99, so index 150 gives 1
                // and 51, and the fourth argument is the running index.
                imagingParameter = new ImagingExtCamParameter(
                    this.Activity.ImagePositions.Select(
                        (d, index) => new ImagePosition(
                            this.CurrentSetup.Transform(d),
                            index / 99,
                            index % 99,
                            index,
                            Alrinor.Scanning.Face.Face1)).ToArray(),
                    integrationTime,
                    this.Activity.UsePcWizParams);
            }
            else
            {
                // Without explicit positions, the sensor control derives them from the transformed
                // window and the integration time.
                imagingParameter = this.SensorControl.GetImagingExtCamParameter(window, integrationTime);
            }

            // With no positions there is nothing to image. The method returns before progress,
            // state flags or store registration are touched, so the result stays as the
            // constructor built it.
            if (imagingParameter.Positions.Length == 0)
            {
                return;
            }

            // Task progress is sized by the number of positions.
            this.CurrentProgress.ResetTaskProgress(this.Activity.Id, imagingParameter.Positions.Length);
            this.CurrentProgress.SetControlFlags(Alrinor.Scanning.Progress.ControlFlags.AutoStopAtEndOfCurrentLine);

            this.Context.ActivityState.Set(ScanControlState.Imaging, true);
            if (this.Context.ControlScanStore != null)
            {
                this.Context.ActivityState.Set(ScanControlState.RegisterResultToControlScanStore, true);
                this.CurrentResult.Name = this.Context.ControlScanStore.PrepareTaskResult(this.CurrentResult, imagingParameter.BinaryType);
                this.Tracer.TraceInformation($"Result Id:{this.CurrentResult.Id} Name:{this.CurrentResult.Name}");
                this.Context.ActivityState.Clear(ScanControlState.RegisterResultToControlScanStore);
            }

            // The observer gets the same result object and binary type that were just registered
            // with the store.
            var observer = new ScanImageExtCamObserver(this.CurrentResult, this.Context.ControlScanStore, imagingParameter.BinaryType);

            var imageTask = this.SensorControl.StartImagingExtCam(
                imagingParameter,
                this.CurrentProgress,
                this.Context.CancellationToken,
                observer);

            try
            {
                // Tilt cancellation requires both settings to be on.
                this.WaitForScanOrImaging(imageTask, enableTiltCompensation, enableTiltCompensation && cancelTiltOutOfRange);
            }
            finally
            {
                this.Context.ActivityState.Clear(ScanControlState.Imaging);
            }
        }
    }
}
