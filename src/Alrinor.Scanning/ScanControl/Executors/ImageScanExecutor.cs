/*
 * Runs an image scan activity. It checks that the camera is supported and that the picture size is
 * nonzero, turns the activity's window into a sensor window through the current setup, and asks
 * the sensor control for imaging parameters. When those yield positions, it sets up progress,
 * state flags and, if a control scan store exists, a named result, then starts imaging with an
 * observer that fills the result. It then waits for the task while tilt is monitored.
 */
namespace Alrinor.Scanning.ScanControl.Executors
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;

    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.Hardware;
    using Alrinor.Scanning.Measurement;

    /// <summary>
    /// Encapsulates the abstract notion of executing an activity to retrieve the activity specific data.
    /// </summary>
    internal class ImageScanExecutor : ActivityExecutor<ImageScan, ImageScanResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImageScanExecutor"/> class.
        /// </summary>
        /// <param name="scanControl">
        /// The scan control.
        /// </param>
        /// <param name="activity">
        /// The activity.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="tiltSensor">
        /// The tilt sensor.
        /// </param>
        /// <param name="sensorControl">
        /// The sensor control.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageScanExecutor(ScanControl scanControl, Activity activity, ExecutionContext context, ITiltSensor tiltSensor, ISensorControl sensorControl)
            : base(activity, context, tiltSensor, sensorControl)
        {
            this.ScanControl = scanControl;
            // The result gets a fresh id and the current local time, and it is tied to the
            // context, project, setup and activity ids; this relies on Context and Context.Setup
            // being available once the base constructor has run.
            this.CurrentResult = new ImageScanResult(Guid.NewGuid(), Context.Id, Context.Setup.ProjectId, Context.Setup.Id, activity.Id, DateTime.Now);
        }

        /// <summary>
        /// Takes the images of the window given in the activity and stores them in the scan store.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void RunActivityProcedure()
        {
            // The feature check comes before any state is changed, so an unsupported camera leaves
            // the result and activity state untouched.
            if (!ScanControl.Features.IsCameraSupported)
            {
                throw new NotSupportedException("Imaging is not supported");
            }

            if (Activity.PictureHeight == 0 || Activity.PictureWidth == 0)
            {
                // Sensor Bug: Camera is returning invalid image when having only AoI 0 0. Temporary fix: do not take image.
                throw new ArgumentException();
            }

            // The guard avoids formatting the message unless Information tracing is enabled; with
            // auto exposure the logged exposure time is 0.
            if (Tracer.Switch.ShouldTrace(TraceEventType.Information))
            {
                Tracer.TraceInformation(
                    "{0} {1} Compressed: {2}, ExposureTime: {3}",
                    Activity.PictureWidth,
                    Activity.PictureHeight,
                    Activity.CompressImage,
                    this.Activity.AutoExposure ? 0 : this.Activity.ExposureTime.TotalMilliseconds);
            }

            // Tilt handling counts as active only with dynamic compensation; any other
            // compensation mode disables both tilt tracking and the out-of-range cancel below.
            bool tiltingIsActive = CurrentConfiguration.TiltCompensation == TiltCompensation.Dynamic;
            bool cancelWhenOutOfRange = CurrentConfiguration.CancelScanWhenTiltOutOfRange;
            Tracer.TraceInformation(
                "Setup Id:{0} Name:{1} Station Id:{2} Name:{3}",
                Context.Setup.Id,
                Context.Setup.Name,
                Context.Setup.StationPoint.Id,
                Context.Setup.StationPoint.Name);

            this.CurrentResult.CompensatorState = tiltingIsActive;
            this.CurrentResult.UpsideDown = this.ScanControl.UpsideDown;

            var wnd = Activity.Window;

            // if the current setup is upside down, the vertical field of view also has to be flipped
            if (this.Activity.FieldOfViewType == FieldOfViewType.IntersectedWithSetup && this.ScanControl.UpsideDown)
            {
                // The elevation is negated only when the setup is upside down, the field of view
                // is intersected with the setup, and Phi or Omega exceeds π/2 in magnitude; for
                // example, Phi = 3.0 rad is greater than about 1.571, so an El of 0.3 becomes
                // -0.3.
                if (Math.Abs(Context.Setup.Phi) > Math.PI / 2 || Math.Abs(Context.Setup.Omega) > Math.PI / 2)
                {
                    wnd.Center.El = -wnd.Center.El;
                }
            }

            // The possibly flipped window goes through the current setup, and the resulting sensor
            // window is used both for the stored result and for the imaging parameters.
            SensorWindow imagingSensorWindow = CurrentSetup.Transform(wnd);
            if (Tracer.Switch.ShouldTrace(TraceEventType.Verbose))
            {
                Tracer.TraceEvent(
                    TraceEventType.Verbose,
                    0,
                    "Field Of View: AzSen:{0} ElSen:{1} ΔAz:{2} ΔEl:{3}",
                    imagingSensorWindow.Center.Az,
                    imagingSensorWindow.Center.El,
                    imagingSensorWindow.DeltaAz,
                    imagingSensorWindow.DeltaEl);
            }

            CurrentResult.Window = imagingSensorWindow;
            // Auto exposure is passed to the sensor control as a zero TimeSpan instead of the
            // configured exposure time.
            TimeSpan exposureTime = this.Activity.AutoExposure ? new TimeSpan() : this.Activity.ExposureTime;
            ImagingParameter imagingParameter = this.SensorControl.GetImagingParameter(
                                                                    imagingSensorWindow,
                                                                    Activity.CompressImage,
                                                                    Activity.PictureWidth,
                                                                    Activity.PictureHeight,
                                                                    exposureTime,
                                                                    tiltingIsActive,
                                                                    this.Activity.WhiteBalance,
                                                                    this.Activity.ImagingMode);
            // Is there an image to capture?
            if (imagingParameter.Positions.Length == 0)
            {
                // With no positions to capture, the method returns before the progress reset, the
                // Imaging state and any store registration, so the result keeps only its window
                // and tilt fields.
                return;
            }

            // The progress task total is the number of imaging positions; for example, 12
            // positions give 12 progress steps.
            this.CurrentProgress.ResetTaskProgress(
                    Activity.Id, imagingParameter.Positions.Length, null);
            this.CurrentProgress.SetControlFlags(Progress.ControlFlags.CancelActivity);
            this.Context.ActivityState.Set(ScanControlState.Imaging, true);

            if (this.Context.ControlScanStore != null)
            {
                // The RegisterResultToControlScanStore flag is set only for the duration of
                // PrepareTaskResult, which also gives the result its name.
                this.Context.ActivityState.Set(ScanControlState.RegisterResultToControlScanStore, true);

                this.CurrentResult.Name = this.Context.ControlScanStore.PrepareTaskResult(this.CurrentResult, imagingParameter.BinaryType);

                Tracer.TraceInformation(
                    "Result Id:{0} Name:{1}",
                    this.CurrentResult.Id,
                    this.CurrentResult.Name);

                this.Context.ActivityState.Clear(ScanControlState.RegisterResultToControlScanStore);
            }

            ScanImageObserver observer = new ScanImageObserver(this.CurrentResult, this.Context.ControlScanStore, imagingParameter.BinaryType);

            Task scanTask = this.SensorControl.StartImaging(imagingParameter, this.CurrentProgress, this.Context.CancellationToken, observer);
            try
            {
                // Cancelling on tilt out of range requires dynamic compensation: for example,
                // Dynamic with CancelScanWhenTiltOutOfRange set passes true, while any other mode
                // passes false even with that option on.
                this.WaitForScanOrImaging(scanTask, tiltingIsActive, tiltingIsActive && cancelWhenOutOfRange);
            }
            finally
            {
                // Clearing Imaging in finally ensures the flag is reset even when waiting throws
                // or is cancelled.
                this.Context.ActivityState.Clear(ScanControlState.Imaging);
            }

            MemoryHelper.CheckMemory(true);
            Tracer.TraceEvent(TraceEventType.Verbose, 0, "DoImaging: done!");
        }
    }
}
