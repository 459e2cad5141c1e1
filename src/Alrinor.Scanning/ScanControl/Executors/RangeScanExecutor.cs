/*
 * Runs one range-scan activity on the sensor and fills a RangeScanResult with the window, line
 * counts, returns, quality and state actually used. When the activity has no distance set, a
 * coarse scan runs first: FindObjectDistance takes the median of its positive measured distances,
 * and the range-scan parameters are then re-derived and validated from that distance.
 * RunActivityProcedure widens the requested window with a resolution-based margin in GetGeod and
 * transforms it through the setup. It asks the sensor control for scan parameters and, when a
 * store is present, registers the result before scanning. It then runs one or two fine-scan
 * passes, each feeding scan lines to a multiplex of observers. The Scanning activity state is set
 * around every sensor scan and cleared in a finally block, and task exceptions are rethrown after
 * the wait.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.ScanControl.ContainerObservers;

namespace Alrinor.Scanning.ScanControl.Executors
    {
    /// <summary>
    /// Executes a RangeScan activity; the base receives activity as RangeScan, so any other
    /// activity type reaches the base as null.
    /// </summary>
    internal class RangeScanExecutor : ScanExecutorBase<RangeScan, RangeScanResult>
        {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RangeScanExecutor( ScanControl scanControl, Activity activity, ExecutionContext context, ITiltSensor tiltSensor, ISensorControl sensorControl, 
            ScannerType scannerType, ICurrentLivePreview currentLivePreview ) : 
            base( scanControl, activity as RangeScan, context, tiltSensor, sensorControl, scannerType, currentLivePreview )
            {
            // The result gets a fresh Guid and the context, project, setup and activity ids, plus
            // the environmental-correction and double-scan flags copied from the activity, before
            // any scanning starts.
            CurrentResult = new RangeScanResult( Guid.NewGuid(), this.Context.Id, Context.Setup.ProjectId, Context.Setup.Id, Activity.Id, DateTime.Now ) { EnvironmentalCorrection = Activity.EnvironmentalCorrection, DoubleScan = Activity.DoubleScan };
            }

        [MethodImpl( MethodImplOptions.NoInlining )]
        protected override void RunActivityProcedure()
            {
            // Dynamic tilt compensation and cancel-on-tilt are read from configuration but forced
            // off below when the hardware reports no compensation support.
            bool useCompensator = this.CurrentConfiguration.TiltCompensation == TiltCompensation.Dynamic;
            bool cancelWhenCompensatorOutOfRange = this.CurrentConfiguration.CancelScanWhenTiltOutOfRange;
            if( this.ScanControl.Features.IsCompensationSupported == false )
            {
                useCompensator = false;
                cancelWhenCompensatorOutOfRange = false;
            }
            // A range mode above the scanner type's maximum ends the activity with
            // AbortedUnknownState and performs no sensor calls.
            if( this.Activity.RangeScanMode > FeatureTableHelper.Get( this.ScannerType ).MaxRangeMode )
                {
                this.Tracer.TraceEvent( TraceEventType.Error, 0, "RangeScanMode not supported" );
                this.CurrentResult.State = ResultState.AbortedUnknownState;
                return;
                }
            CurrentResult.CompensatorState = useCompensator;
            // Blocks until the sensor control reports Ready, with a timeout of 15000 and the
            // activity's cancellation token.
            this.SensorControl.WaitForState( SensorControlState.Ready, 15000, Context.CancellationToken );
            // A double scan always starts on Face1; a single scan uses the face requested by the
            // activity.
            Face face = Activity.DoubleScan ? Face.Face1 : Activity.ScanFace;

            // A negative distance means the object distance is unknown, so it is measured first
            // and written back into the activity before parameters are derived.
            if( Activity.Distance < 0 )
                {
                Distance? distance = this.FindObjectDistance( Activity, Context, useCompensator, cancelWhenCompensatorOutOfRange );
                if( distance == null )
                    throw new Exception( "Could not measure Distance to Object" );
                Activity.Distance = distance.Value.Meters;
                // A null quality type is passed as 0; otherwise the enum's integer value is used
                // when FindCorrectParameters adjusts the activity for the measured distance.
                var m = ( Activity.QualityType == null ) ? 0 : (int)Activity.QualityType.Value;
                RangeScanExtension.FindCorrectParameters( Activity, m, this.ScanControl.ScannerType );
                // If no valid parameter set exists for the measured distance, the result is marked
                // AbortedUnknownState and nothing is scanned.
                bool result = this.FindValidRangeScanParameters( Activity );
                if( !result )
                    {
                    CurrentResult.State = ResultState.AbortedUnknownState;
                    return;
                    }
                }

            HxWindow geod = this.GetGeod();
            this.Tracer.TraceInformation( "Setup Id:{0} Name:{1} Station Id:{2} Name:{3}", this.Context.Setup.Id, this.Context.Setup.Name, this.Context.Setup.StationPoint.Id, this.Context.Setup.StationPoint.Name );

            SensorWindow sensorWindow = this.Context.Setup.Transform( geod );
            // Line counts come from the distance, the per-axis resolution and the angular size of
            // the transformed sensor window, so they depend on the distance measured above.
            int numOfAzScanLines = RangeScan.GetLineCount( this.Activity.Distance, this.Activity.AzResolution, sensorWindow.DeltaAz );
            int numOfElScanLines = RangeScan.GetLineCount( this.Activity.Distance, this.Activity.ElResolution, sensorWindow.DeltaEl );

            RangeFilter rangeFilter = new RangeFilter( this.Activity.MinRange, this.Activity.MaxRange, Activity.ApplyRangeLimiterFilter );
            // The activity's quality type is replaced by the cube-map corrected value before it is
            // passed to the sensor, so the activity itself keeps the corrected quality.
            Activity.QualityType = ScanControl.GetCubeMapCorrectedQualityType( Activity );
            ScanParameter scanParameter = this.SensorControl.GetRangeScanParameter( sensorWindow, face, numOfAzScanLines, numOfElScanLines, useCompensator,
                Activity.ScanMode,
                Activity.QualityType,
                Activity.RangeScanMode, Activity.ElSpeed,
                rangeFilter, this.Activity.ApplyTraceFilter, Activity.DoubleScan );

            // A null parameter set means the sensor control could not build a scan for this window
            // and settings, and the activity fails with an exception.
            if( scanParameter == null )
                throw new Exception( "Invalid Scan Parameter" );
            // The sensor may shrink the window; a difference above 1e-06 rad on either axis is
            // only traced, and the result below records the returned window.
            if( Math.Abs( sensorWindow.DeltaAz - scanParameter.Window.DeltaAz.Radian ) > 1e-06 ||
                Math.Abs( sensorWindow.DeltaEl - scanParameter.Window.DeltaEl.Radian ) > 1e-06 )
                this.Tracer.TraceInformation( "Window was clipped to valid values" );

            // The result window center is the returned window center passed through
            // LaserAndTiltForward (first tuple item), with the returned angular extents.
            CurrentResult.Window = new SensorWindow( ScanControl.KinModule.LaserAndTiltForward( scanParameter.Window.Center ).Item1,  scanParameter.Window.DeltaAz.Radian, scanParameter.Window.DeltaEl.Radian );
            // NumAz counts front and back scan lines together; the same total is the task size for
            // progress below.
            CurrentResult.NumAz = scanParameter.NumOfFrontScanLines + scanParameter.NumOfBackScanLines;
            CurrentResult.NumEl = scanParameter.NumEl;
            CurrentResult.NumReturns = scanParameter.NumberOfReturns;
            CurrentResult.ScanMode = scanParameter.ScanMode;
            CurrentResult.NumOfBackScanLines = scanParameter.NumOfBackScanLines;
            CurrentResult.Quality = scanParameter.QualityType;
            CurrentResult.UpsideDown = this.ScanControl.UpsideDown;

            CurrentResult.HardwareRevision = SensorControl.GetHardwareRevision();
            this.ScanControl.CurrentProgress.ResetTaskProgress( Activity.Id, CurrentResult.NumAz, scanParameter.EstimatedTime );
            // The store step is skipped when no store is configured. The activity name is put on
            // the result before PrepareTaskResult receives it, and the name the store returns
            // replaces it.
            if( Context.ControlScanStore != null )
                {
                this.Context.ActivityState.Set( ScanControlState.PreparingResult );
                if( !String.IsNullOrEmpty( Activity.Name ) )
                    CurrentResult.Name = Activity.Name;
                CurrentResult.Name = this.Context.ControlScanStore.PrepareTaskResult( CurrentResult, scanParameter.BinaryType );
                this.Tracer.TraceInformation( "Result Id:{0} Name:{1}", CurrentResult.Id, CurrentResult.Name );
                this.Context.ActivityState.Clear( ScanControlState.PreparingResult );
                }

            // Two passes run only for a double scan with a SquareOrIrregular field of view; any
            // other double scan is a single pass with the DoubleScan flag handed to the sensor
            // parameters.
            int numScans = ((Activity.DoubleScan == true) && (Activity.FieldOfViewType == FieldOfViewType.SquareOrIrregular)) ? 2 : 1;
            for( short i = 0; i < numScans; i++ )
            {
                if (i == 1)
                {
                    // The second pass uses Face2 when the requested azimuth width is below pi
                    // minus 1e-06 rad and Face1 otherwise; parameters are rebuilt for that face
                    // with the same window and line counts.
                    var resolution = Activity.DoubleScan && Activity.Window.DeltaAz < (Angle.Pi.Radian - 1e-06) ? Face.Face2 : Face.Face1;
                    face = resolution;
                    scanParameter = this.SensorControl.GetRangeScanParameter(sensorWindow, face, numOfAzScanLines, numOfElScanLines, useCompensator,
                        Activity.ScanMode,
                        Activity.QualityType,
                        Activity.RangeScanMode, Activity.ElSpeed,
                        rangeFilter, this.Activity.ApplyTraceFilter, Activity.DoubleScan);
                }

                using (new TraceBlock($"Fine Scan Face {face}"))
                {
                    // Waits up to 30000 for any running measurement to leave the Measuring state
                    // before this pass starts.
                    this.SensorControl.WaitWhileState(SensorControlState.Measuring, 30000, Context.CancellationToken);
                    Context.ActivityState.Set(ScanControlState.Scanning);

                    ScanControl.CurrentPreview = LivePreviewFactory.Create(Activity.Window, false);
                    var observers = new List<IScanLineObserver>();

                    // A pass is secondary when it is the second pass or when the scan-control
                    // state carries ActivityScanForCaptureLwpo; only a primary cube-map pass gets
                    // an LWPO observer.
                    bool isSecondaryScan = i > 0 || ScanControl.State.CheckFlag(ScanControlState.ActivityScanForCaptureLwpo);
                    
                    ILwpoScanLineObserver lwpoObserver = null;

                    if (Activity.CubeMap && !isSecondaryScan)
                    {
                        lwpoObserver = ScanControl.GetLwpoObserver(CurrentResult.Id, Context.ControlScanStore, scanParameter, Activity);
                        if (lwpoObserver != null)
                        {
                            // A failed LWPO generation only raises a warning notification; the
                            // scan itself continues.
                            lwpoObserver.LwpoGenerationFailed += (d, e) => EmitNotification(NotificationCode.LWPOGenerationFailed, NotificationCategory.Measure, NotificationSeverity.Warning);
                            observers.Add(lwpoObserver);
                        }
                    }

                    // The pass index i goes to the database forwarder, so each pass's lines are
                    // stored separately under the same result.
                    observers.Add(new ScanLineDatabaseForwarderObserver(CurrentResult, Context.ControlScanStore, i, 0, scanParameter.BinaryType));
                    // The preview observer always gets Face1 and 1, whatever face this pass scans.
                    observers.Add(ScanControl.GetScanPreviewObserver(ScanControl.CurrentPreview, scanParameter, Face.Face1, 1));

                    var scanTask = SensorControl.StartScan(scanParameter, ScanControl.CurrentProgress, Context.CancellationToken, new MultiplexScanLineObserver(observers));

                    // The finally block clears the Scanning state even if waiting throws, for
                    // example on cancellation or a tilt-out-of-range cancel.
                    try
                    {
                        this.WaitForScanOrImaging(scanTask, useCompensator, useCompensator && cancelWhenCompensatorOutOfRange);
                    }
                    finally
                    {
                        Context.ActivityState.Clear(ScanControlState.Scanning);
                    }

                    // Task.Exception is an AggregateException wrapping the scan failure; it is
                    // rethrown here so the activity fails instead of continuing.
                    if (scanTask.Exception != null)
                        throw scanTask.Exception;

                    // Any axis-error abort set on the result during the wait stops the loop, so no
                    // second pass runs after a failed first pass.
                    if (
                        CurrentResult.State == ResultState.AbortedFirstAxisError ||
                        CurrentResult.State == ResultState.AbortedSecondAxisError ||
                        CurrentResult.State == ResultState.AbortedThirdAxisError ||
                        CurrentResult.State == ResultState.AbortedUnknownAxisError
                       )
                        break;
                }
            }
            }

        /// <summary>
        /// Returns the requested window with a margin of three times the angular resolution added
        /// around it, with elevation bounded by fixed limits.
        /// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        HxWindow GetGeod()
            {
            HxWindow Window = this.Activity.Window;
            // Margin is 3 * atan(resolution / distance); for AzResolution 0.01 m at 10 m this is 3
            // * atan(0.001), about 0.003 rad.
            double margin = 3 * Math.Atan( this.Activity.AzResolution/ this.Activity.Distance  );
            switch( this.Activity.FieldOfViewType )
                {
                case FieldOfViewType.MaximumByHardware:
                    break;
                case FieldOfViewType.SquareOrIrregular:
                    // Only SquareOrIrregular windows are widened in azimuth, by one margin on each
                    // side; MaximumByHardware keeps the window as is.
                    Window.DeltaAz = this.Activity.Window.DeltaAz + 2 * margin;
                    break;
                case FieldOfViewType.IntersectedWithSetup:
                    // For an upside-down scanner whose setup Phi or Omega exceeds pi/2 in
                    // magnitude, the window center elevation is mirrored.
                    if( this.ScanControl.UpsideDown &&
                        (( Math.Abs( this.Context.Setup.Phi ) > Angle.Pi.Radian/2 ) ||
                        ( Math.Abs( this.Context.Setup.Omega ) > Angle.Pi.Radian/2 )) )
                        {
                        Window.Center.El = -Window.Center.El;
                        }
                    break;
                }

            margin = 3 * Math.Atan( this.Activity.ElResolution / this.Activity.Distance );
            double top = this.Activity.Window.Center.El + this.Activity.Window.DeltaEl/2;
            double bottom = this.Activity.Window.Center.El - this.Activity.Window.DeltaEl/2;
            // Elevation limits are -55 degrees (about -0.9599 rad) at the bottom and +90 degrees
            // (about 1.5708 rad) at the top.
            double limitBottom = -( 110 * (Math.PI / 180)) / 2;
            double limitTop = ( 90 * ( Math.PI / 180 ) );
            if( bottom - margin < limitBottom )
                {
                // Only the part of the margin that fits above the lower limit is kept: bottom
                // -0.958 with margin 0.003 reaches -0.961, offset 0.0011, allowed margin 0.0019.
                var offset = Math.Abs( bottom - margin - limitBottom );
                var allowedMargin = margin - offset;
                // Remaining margins under 1e-06 rad are dropped to zero.
                if( allowedMargin < 1e-06 )
                    allowedMargin = 0;
                // The center moves by half the added height so the extra elevation falls only on
                // the bottom edge.
                Window.Center.El = this.Activity.Window.Center.El - allowedMargin / 2;
                Window.DeltaEl = this.Activity.Window.DeltaEl + allowedMargin;
                }
            else
                {
                Window.Center.El = this.Activity.Window.Center.El - margin / 2;
                Window.DeltaEl = this.Activity.Window.DeltaEl + margin;
                }
            if( top + margin > limitTop )
                {
                // Same clipping against the upper limit: the margin is cut by however far top plus
                // margin would pass +90 degrees.
                var offset = Math.Abs( top + margin - limitTop );
                var allowedMargin = margin - offset;
                if( allowedMargin < 1e-06)
                    allowedMargin = 0;
                // Here the center moves up by half the allowed margin so the extra height falls on
                // the top edge.
                Window.Center.El = this.Activity.Window.Center.El + allowedMargin / 2;
                Window.DeltaEl = this.Activity.Window.DeltaEl + allowedMargin;
                }
            else
                {
                Window.Center.El = this.Activity.Window.Center.El + margin / 2;
                Window.DeltaEl = this.Activity.Window.DeltaEl + margin;
                }
            return Window;
            }

        /// <summary>
        /// A parameter set counts as valid only if the validator finds one and
        /// ValidateRangeScanParameters then reports the Valid flag; returnSpeedExt is passed to the
        /// validator unchanged.
        /// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        bool FindValidRangeScanParameters( RangeScan rangeScan, bool returnSpeedExt = true )
            {
            bool a = Validator.GetValidRangeScanParameters( rangeScan, returnSpeedExt );
            if( a )
                {
                ValidationStatus status = ValidateRangeScanParameters( rangeScan );
                if( status.HasFlag( ValidationStatus.Valid ) )
                    {
                    Tracer.TraceEvent( TraceEventType.Information, 0, "...Valid Parameters Found" );
                    return true;
                    }
                }

            Tracer.TraceEvent( TraceEventType.Warning, 0, "...No set of valid parameters could be found" );
            return false;            
            }

        /// <summary>
        /// Runs a coarse scan over the activity window and returns the median positive measured
        /// distance, or null when nothing usable was measured or no valid coarse parameters exist.
        /// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        Distance? FindObjectDistance( RangeScan range, ExecutionContext context, bool useTilt = false, bool cancelOutOfRange = false )
            {
            // The coarse probe copies the window, field-of-view, resolution, range mode and
            // correction settings but uses fixed values 10, 0.025 and 0.025; these match the fixed
            // line-count inputs in FindObjectDistanceScan.
            RangeScan rangeScan = new RangeScan( range.Window, range.FieldOfViewType, range.ResolutionType, range.RangeScanMode, 10, 0.025, 0.025, range.EnvironmentalCorrection );
            rangeScan.QualityType = GetDistanceScanQuality( range.RangeScanMode );
            if( FindValidRangeScanParameters( rangeScan ) == false )
                return null;

            Context.ActivityState.Set( ScanControlState.Scanning );
            // The validated probe only gates the scan; the scan parameters themselves come from
            // FindObjectDistanceScan, built from the range mode and window.
            ScanParameter scanParameter = this.FindObjectDistanceScan( rangeScan.RangeScanMode, rangeScan.Window, context );
            Tracer.TraceEvent( TraceEventType.Information, 0, "Object distance scan Window: {0} Resolution:{1}x{2}", scanParameter.Window, scanParameter.NumOfRequestedAz, scanParameter.NumEl );
            // Progress control flags are reset to 0 and the task size set to this probe's front
            // plus back lines, before the main scan resets progress again.
            ScanControl.CurrentProgress.SetControlFlags( 0 );
            ScanControl.CurrentProgress.ResetTaskProgress( range.Id, scanParameter.NumOfFrontScanLines + scanParameter.NumOfBackScanLines, scanParameter.EstimatedTime );
            var scanLineObserver = new DistanceScanLineObserver( scanParameter.NumEl, scanParameter.NumberOfReturns );
            // The probe preview is created without a window and with true, unlike the main scan's
            // preview, which uses the activity window and false.
            ScanControl.CurrentPreview = LivePreviewFactory.Create( null, true );
            MultiplexScanLineObserver multiplexScanLineObserver = new MultiplexScanLineObserver( scanLineObserver, ScanControl.GetScanPreviewObserver( ScanControl.CurrentPreview, scanParameter, Face.Face1, 1 ) );
            Task<ScanStatistics> scanTask = this.SensorControl.StartScan( scanParameter, this.ScanControl.CurrentProgress, context.CancellationToken, multiplexScanLineObserver );

            try
                {
                WaitForScanOrImaging( scanTask, useTilt, useTilt && cancelOutOfRange );
                }
            finally
                {
                Context.ActivityState.Clear( ScanControlState.Scanning );
                }

            if( scanTask.Exception != null )
                throw scanTask.Exception;

            var measurements = scanLineObserver.SensorVectors();
            if( measurements == null || measurements.Length == 0 )
                return null;
            // Sensor directions are transformed through the setup and combined with their
            // distances into vectors before the distance is chosen.
            var rangeVectors = measurements.Select( d => Vector.FromDirDist( context.Setup.Transform( d.Direction ), d.Distance ) ).ToArray();
            return this.FindClosestObjectString( rangeVectors );
            }

        /// <summary>
        /// Maps each range mode to the quality used for the distance probe; a mode outside the four
        /// listed throws InvalidEnumArgumentException.
        /// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        static QualityType GetDistanceScanQuality( RangeScanMode rangeScanMode )
            {
            switch( rangeScanMode )
                {
                case RangeScanMode.Single:
                    return QualityType.Distance;
                case RangeScanMode.Visual:
                    return QualityType.Red;
                case RangeScanMode.Normal:
                    return QualityType.Normal;
                case RangeScanMode.Extended:
                    return QualityType.NormalExt;
                default:
                    throw new InvalidEnumArgumentException( "rangeScanMode" );
                }
            }

        /// <summary>
        /// Despite its name, returns the median of the positive distances, not the smallest;
        /// non-positive distances, such as missing returns, are ignored.
        /// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        Distance? FindClosestObjectString( Vector[] vectors )
            {
            // An empty input is an argument error here; FindObjectDistance already returns null
            // for empty measurements before calling this.
            if( vectors == null || vectors.Length == 0 )
                throw new ArgumentException( "vectors" );

            Vector[] cvector = vectors.Where( d => d.Distance > 0 ).ToArray();
            var len = cvector.Length;
            if( len == 0 )
                return null;

            List<double> dist = cvector.Select( d => d.Distance ).OrderByDescending( d => d ).ToList();
            // With the list sorted descending, index Count/2 is the median for odd counts: [4,2,7]
            // gives [7,4,2], index 1, 4. For even counts it is the lower middle: [8,5,3,1] gives
            // index 2, 3.
            var median = dist.ElementAt( dist.Count / 2 );
            return Distance.FromMeters( median );
            }

        /// <summary>
        /// Builds the coarse distance-scan parameters on Face1 with no scan mode, no elevation
        /// speed, a default range filter, the trace filter on and double scan off.
        /// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        ScanParameter FindObjectDistanceScan( RangeScanMode rangeScanMode, HxWindow window, ExecutionContext context )
            {
            // The compensator is used only when both supported and set to dynamic; cancel-on-tilt
            // is decided by the caller, not here.
            bool useCompensator = ( this.ScanControl.Features.IsCompensationSupported && this.CurrentConfiguration.TiltCompensation == TiltCompensation.Dynamic);
            var sensorWindow = context.Setup.Transform( window );
            var numOfAzScanLines = RangeScan.GetLineCount( 10, 0.025, sensorWindow.DeltaAz );
            var numOfElScanLines = RangeScan.GetLineCount( 10, 0.025, sensorWindow.DeltaEl );
            // Red quality is used only with a fiber laser in Visual mode; every other case scans
            // with Distance quality.
            QualityType qtype = ( this.ScanControl.Features.HasFiberLaser && ( rangeScanMode == RangeScanMode.Visual )) ? QualityType.Red : QualityType.Distance;
            return this.SensorControl.GetRangeScanParameter( sensorWindow, Face.Face1, numOfAzScanLines, numOfElScanLines, useCompensator, null, qtype,
                rangeScanMode, (double?)null, default( RangeFilter ), true, false );
            }
        }
    }
