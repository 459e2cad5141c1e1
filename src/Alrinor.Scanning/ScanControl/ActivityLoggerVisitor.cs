/*
 * Writes a trace of each scan activity it visits. Each Visit overload handles one activity type.
 * It writes the activity's name and, for some types, its parameters to the TraceSource given at
 * construction. Every record uses the event level chosen at construction and event id 0. The Mode
 * flags, also fixed at construction, decide separately whether the name line and the parameter
 * lines are written. No field changes after the constructor, so visits can come in any order.
 */
namespace Alrinor.Scanning.ScanControl
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.GeoAssembly;
    using Alrinor.Scanning.Mathematics;
    using Alrinor.Scanning.Measurement;

    /// <summary>
    /// Implements both visitor interfaces with the same set of overloads. It keeps no per-visit
    /// state, so one instance can log any number of activities in sequence.
    /// </summary>
    internal class ActivityLoggerVisitor : IActivityVisitorInt, IActivityVisitor
    {
        // ReSharper disable InconsistentNaming
        private readonly TraceSource tracer;
        /// <summary>
        /// Passed unchanged to every TraceEvent call; whether a record actually appears then
        /// depends on the switch and filters of the TraceSource.
        /// </summary>
        private readonly TraceEventType loggingLevel;
        /// <summary>
        /// Checked with HasFlag at the start of each Visit; a value of 0 suppresses every line that
        /// goes to the tracer.
        /// </summary>
        private readonly Mode logMode;

        /// <summary>
        /// The two values are separate bits and can be combined: 3 (the constructor default) logs
        /// names and parameters, while LogActivityParameters alone logs parameter lines without the
        /// heading line.
        /// </summary>
        [Flags]
        public enum Mode
        {
            LogActivityName = 1,
            LogActivityParameters = 2
        }

        /// <summary>
        /// Stores the three arguments as given; by default records are written at Information level
        /// with both flags set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ActivityLoggerVisitor(TraceSource tracer, TraceEventType loggingLevel = TraceEventType.Information, Mode logMode = Mode.LogActivityName | Mode.LogActivityParameters)
        {
            // ReSharper restore InconsistentNaming
            this.tracer = tracer;
            this.loggingLevel = loggingLevel;
            this.logMode = logMode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Visit(RangeScan rangeScan)
        {
            if (this.logMode.HasFlag(Mode.LogActivityName))
            {
                this.tracer.TraceEvent(this.loggingLevel, 0, "RangeScan");
            }

            if (this.logMode.HasFlag(Mode.LogActivityParameters))
            {
                // Only a scan mode equal to FieldOfView takes this branch; every other value, and
                // any value the pattern does not match, falls through to the window-based branch.
                if (rangeScan.ScanMode is ScanMode mode && mode == ScanMode.FieldOfView)
                {
                    // The window centre elevation is held in radians and is shown through
                    // SignedCircle as a signed angle. In this mode the azimuth count is not
                    // printed, and the third line carries the literal text NumAz in its place.
                    this.tracer.TraceEvent(this.loggingLevel, 0, "Field Of View: ElPrj:{0} ΔEl:{1}", Angle.FromRadian(rangeScan.Window.Center.El).SignedCircle, Angle.FromRadian(rangeScan.Window.DeltaEl));
                    this.tracer.TraceEvent(this.loggingLevel, 0, "Resolution:    Dist {0}m El:{1}m", rangeScan.Distance, rangeScan.ElResolution);
                    this.tracer.TraceEvent(this.loggingLevel, 0, "               NumAz * {0} Points", rangeScan.NumEl);
                }
                else
                {
                    // Both resolutions are spacings in metres at the scan distance;
                    // AngularResolution pairs each one with that distance so it can be shown
                    // alongside the point counts.
                    var el = new AngularResolution(Distance.FromMeters(rangeScan.ElResolution), Distance.FromMeters(rangeScan.Distance));
                    var az = new AngularResolution(Distance.FromMeters(rangeScan.AzResolution), Distance.FromMeters(rangeScan.Distance));
                    this.tracer.TraceEvent(this.loggingLevel, 0, "Field Of View: {0}", rangeScan.Window);
                    this.tracer.TraceEvent(this.loggingLevel, 0, "Resolution:    Az:{0} El:{1}", az, el);
                    this.tracer.TraceEvent(this.loggingLevel, 0, "               {0}*{1} Points", rangeScan.NumAz, rangeScan.NumEl);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Visit(ImageScan image)
        {
            // An ImageScan logs its window, exposure, picture size, compression flag and HDR flag
            // when parameters are enabled.
            if (this.logMode.HasFlag(Mode.LogActivityName))
            {
                this.tracer.TraceEvent(this.loggingLevel, 0, "ImageScan");
            }

            if (this.logMode.HasFlag(Mode.LogActivityParameters))
            {
                this.tracer.TraceEvent(this.loggingLevel, 0, "Field Of View: {0}", image.Window);
                // AutoExposure takes priority over IntegrationTime: for example, with AutoExposure
                // false and IntegrationTime 20 the line reads 20ms, and with AutoExposure true it
                // reads Auto whatever the time is.
                this.tracer.TraceEvent(this.loggingLevel, 0, "ExposureTime:  {0}", image.AutoExposure ? "Auto" : (image.IntegrationTime + "ms"));
                this.tracer.TraceEvent(this.loggingLevel, 0, "Picture Size:  {0}x{1}", image.PictureWidth, image.PictureHeight);
                this.tracer.TraceEvent(this.loggingLevel, 0, "Compressed:    {0}", image.CompressImage ? "Yes" : "No");
                // Only ImagingMode.HDR prints Yes; every other imaging mode prints No.
                this.tracer.TraceEvent(this.loggingLevel, 0, "HDR:           {0}", image.ImagingMode == ImagingMode.HDR ? "Yes" : "No");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Visit(TargetScan targetScan)
        {
            if (this.logMode.HasFlag(Mode.LogActivityName))
            {
                this.tracer.TraceEvent(this.loggingLevel, 0, "TargetScan");
            }

            if (this.logMode.HasFlag(Mode.LogActivityParameters))
            {
                this.tracer.TraceEvent(this.loggingLevel, 0, "Target Id:       {0}", targetScan.Target.Id);
                this.tracer.TraceEvent(this.loggingLevel, 0, "Target Type:     {0}", targetScan.Target.TypeName);
                this.tracer.TraceEvent(this.loggingLevel, 0, "Target Fit Type: {0}", targetScan.Target.FitType);
                this.tracer.TraceEvent(this.loggingLevel, 0, "Target Height:   {0}", targetScan.Target.Height);
				this.tracer.TraceEvent(this.loggingLevel, 0, "Target Offset:   {0}", targetScan.Target.Offset);
                this.tracer.TraceEvent(this.loggingLevel, 0, "Face:            {0}", targetScan.Face);
                // A guess distance exactly equal to zero means only a direction is known, so the
                // short form is logged; any nonzero distance, however small, prints the direction,
                // the distance and the full guess.
                var dist = Distance.FromMeters(targetScan.GuessCenter.Distance);
                if (dist != Distance.Zero)
                {
                    this.tracer.TraceEvent(this.loggingLevel, 0, "GuessCenter:     {0} Dist:{1} => {2}", targetScan.GuessCenter.Direction, dist, targetScan.GuessCenter);
                }
                else
                {
                    this.tracer.TraceEvent(this.loggingLevel, 0, "GuessDirection:     {0}", targetScan.GuessCenter.Direction);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Visit(AdjustWhiteBalance adjustWhiteBalance)
        {
            // Activities that log only their name produce no output at all when the mode contains
            // only LogActivityParameters.
            if (this.logMode.HasFlag(Mode.LogActivityName))
            {
                this.tracer.TraceEvent(this.loggingLevel, 0, "Adjust White Balance");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Visit(ImageScanExtCam imageScanExtCam)
        {
            if (this.logMode.HasFlag(Mode.LogActivityName))
            {
                this.tracer.TraceEvent(this.loggingLevel, 0, "ImageScanExtCam");
            }

            if (this.logMode.HasFlag(Mode.LogActivityParameters))
            {
                this.tracer.TraceEvent(this.loggingLevel, 0, "Field Of View: {0}", imageScanExtCam.Window);
                this.tracer.TraceEvent(this.loggingLevel, 0, "ExposureTime:  {0}", imageScanExtCam.IntegrationTime);
            }

            // These two lines go to the static Trace listeners rather than to the tracer, and they
            // are written whatever the mode and level are. Positions are joined with commas using
            // each element's ToString; when there are no positions, the window is written instead.
            if (imageScanExtCam.ImagePositions != null)
            {
                Trace.TraceInformation("Positions: {0}", string.Join(",", imageScanExtCam.ImagePositions));
            }
            else
            {
                Trace.TraceInformation("Field Of View: {0}", imageScanExtCam.Window);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Visit(CaACalculation caACalculation)
        {
            if (this.logMode.HasFlag(Mode.LogActivityName))
            {
                this.tracer.TraceEvent(this.loggingLevel, 0, "CaACalculation");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Visit(CaATiltCalibration caATiltCalibration)
        {
            if (this.logMode.HasFlag(Mode.LogActivityName))
            {
                this.tracer.TraceEvent(this.loggingLevel, 0, "CaATiltCalibration");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Visit(CalculateSetup calculateSetup)
        {
            if (this.logMode.HasFlag(Mode.LogActivityName))
            {
                this.tracer.TraceEvent(this.loggingLevel, 0, "CalculateSetup");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Visit(MeasureDistance measureDistance)
        {
            if (this.logMode.HasFlag(Mode.LogActivityName))
            {
                this.tracer.TraceEvent(this.loggingLevel, 0, "MeasureDistance");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Visit(ExtCamFieldOrientCalculation extCamFieldOrientCalculation)
        {
            if (this.logMode.HasFlag(Mode.LogActivityName))
            {
                this.tracer.TraceEvent(this.loggingLevel, 0, "ExtCamFieldOrientCalculation");
            }

            if (this.logMode.HasFlag(Mode.LogActivityParameters))
            {
                // For each measurement this writes one target-fit line followed by one line per
                // picture. An empty collection adds nothing after the name line.
                foreach (ExtCamOrientMeasurement extCamFiledOrientMeasResult in extCamFieldOrientCalculation.ExtCamFiledOrientMeasResults)
                {
                    var target = extCamFiledOrientMeasResult.TargetScanResult;
                    this.tracer.TraceEvent(this.loggingLevel, 0, "TargetFit center:{0} normal:{1}", target.Center, target.NormalVector);

                    var image = extCamFiledOrientMeasResult.ImageResult;
                    foreach (FishEyePicture picture in image.Pictures)
                    {
                        // VCam.Params is wrapped with Vector.FromValues so the parameters print as
                        // one vector.
                        this.tracer.TraceEvent(this.loggingLevel, 0, "Image Center:{0} RKin:{1} VCam:{2}", picture.Center, picture.Model.RKin, Vector.FromValues(picture.Model.VCam.Params));
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Visit(ExtCamFieldOrientReCalculation extCamFieldOrientReCalculation)
        {
            if (this.logMode.HasFlag(Mode.LogActivityName))
            {
                this.tracer.TraceEvent(this.loggingLevel, 0, "ExtCamFieldOrientReCalculation");
            }

            if (this.logMode.HasFlag(Mode.LogActivityParameters))
            {
                // The cast to object makes this a plain reference test, so any == operator defined
                // on the Orientation type is not used.
                if ((object)extCamFieldOrientReCalculation.Orientation != null)
                {
                    this.tracer.TraceEvent(this.loggingLevel, 0, "Start VCam: {0}", extCamFieldOrientReCalculation.Orientation);
                }

                // One line per match, giving its target index, fisheye image index and weight; an
                // empty Matches list writes nothing here.
                foreach (var match in extCamFieldOrientReCalculation.Matches)
                {
                    this.tracer.TraceEvent(this.loggingLevel, 0, "Match targetIdx:{0} fisheyeImageIdx:{1} weight:{2}", match.TargetIndex, match.FisheyeImageIndex, match.Weight);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Visit(WarmUpActivity warmUpActivity)
        {
            if (this.logMode.HasFlag(Mode.LogActivityName))
            {
                this.tracer.TraceEvent(this.loggingLevel, 0, "WarmUp");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Visit(RawScan rawScan)
        {
            // RawScan, like WarmUp, CalculateSetup and MeasureDistance, logs only its name and
            // never its parameters, even when LogActivityParameters is set.
            if (this.logMode.HasFlag(Mode.LogActivityName))
            {
                this.tracer.TraceEvent(this.loggingLevel, 0, "RawScan");
            }
        }
    }
}
