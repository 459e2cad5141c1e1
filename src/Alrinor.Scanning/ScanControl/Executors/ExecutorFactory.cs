/*
 * Maps each scan activity to the executor that runs it, and hands each executor only the hardware
 * and algorithm modules it needs. The constructor stores the ten modules and registers the new
 * object as the static instance, so the static Create forwards to whichever factory was
 * constructed last; a factory must exist before Create is called. GetExecutor tests the activity's
 * runtime type branch by branch and returns the first match, or null when nothing matches, while
 * CalculateSetup activities are dispatched further by their setup method. Range and target scans
 * also receive a CurrentLivePreview, a thin adapter that reads and writes the scan control's
 * current preview.
 */
namespace Alrinor.Scanning.ScanControl.Executors
{
    using System;
    using System.Runtime.CompilerServices;

    using Algorithm;
    using Algorithm.CheckAndAdjust;
    using Algorithm.ImageFitModule;
    using Algorithm.SetupModule;
    using Algorithm.TargetFitModule;

    using Control;

    using Data;

    using Hardware;

    /// <summary>
    /// Creates IExecutors for a given activity.
    /// </summary>
    public class ExecutorFactory
    {
        /// <summary>
        /// The kinematic module.
        /// </summary>
        private readonly IPointKinModule KinematicModule;

        /// <summary>
        /// The calculator for CheckAndAdjust.
        /// </summary>
        private readonly ICheckAndAdjustCalculator CheckAndAdjustCalculator;

        /// <summary>
        /// The setup calculator.
        /// </summary>
        private readonly ISetupCalculator SetupCalculator;

        /// <summary>
        /// The store of the activ scan.
        /// </summary>
        private readonly IScanStore LocalScanStore;

        /// <summary>
        /// The Instance of the image fit module.
        /// </summary>
        private readonly IImageFitModule ImageFitModule;

        /// <summary>
        /// The WarmUpControl.
        /// </summary>
        private readonly IWarmUpControl WarmUpControl;

        /// <summary>
        /// The scan sensor.
        /// </summary>
        private readonly ISensorControl SensorControl;

        /// <summary>
        /// The tilt sensor.
        /// </summary>
        private readonly ITiltSensor TiltSensor;

        /// <summary>
        /// The feature list stores all possible features like scanning etc.
        /// </summary>
        private readonly IFeatureManager FeatureManager;

        /// <summary>
        /// The target fit module.
        /// </summary>
        private readonly ITargetFitModule TargetFitModule;

        /// <summary>
        /// The instance.
        /// </summary>
        private static ExecutorFactory instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecutorFactory"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExecutorFactory(
            IScanStore localScanStore,
            IImageFitModule iImageFitModule,
            IPointKinModule kinModule,
            ICheckAndAdjustCalculator caACalculator,
            ISetupCalculator setupCalculator,
            IWarmUpControl warmUpControl,
            ISensorControl sensorControl,
            ITiltSensor tiltSensor,
            IFeatureManager featureManager,
            ITargetFitModule targetFitModule)
        {
            this.ImageFitModule = iImageFitModule;
            this.LocalScanStore = localScanStore;
            this.KinematicModule = kinModule;
            this.CheckAndAdjustCalculator = caACalculator;
            this.SetupCalculator = setupCalculator;
            this.WarmUpControl = warmUpControl;
            this.SensorControl = sensorControl;

            // Each new factory replaces the one registered before it, so every later Create call
            // uses the modules of the most recently constructed factory.
            ExecutorFactory.Instance = this;
            this.TiltSensor = tiltSensor;
            this.FeatureManager = featureManager;
            this.TargetFitModule = targetFitModule;
        }

        /// <summary>
        /// Creates an executor for a given activity.
        /// </summary>
        /// <param name="scanControl">
        /// The scan control.
        /// </param>
        /// <param name="activity">
        /// The activity.
        /// </param>
        /// <param name="ctx">
        /// The context.
        /// </param>
        /// <returns>
        /// An activity executor or null. 
        /// </returns>
        /// <exception cref="NotSupportedException">
        /// Thrown if a activity setup method is not supported
        /// </exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IExecutor Create(ScanControl scanControl, Activity activity, ExecutionContext ctx)
        {
            // The static entry point needs a registered instance; if no factory has been
            // constructed, Instance is null and this call throws a NullReferenceException instead
            // of returning an executor.
            return Instance.GetExecutor(scanControl, activity, ctx);
        }

        /// <summary>
        /// Static access to instance.
        /// </summary>
        private static ExecutorFactory Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return instance;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// Creates an executor for a given activity.
        /// </summary>
        /// <param name="scanControl">
        /// The scan control.
        /// </param>
        /// <param name="activity">
        /// The activity.
        /// </param>
        /// <param name="ctx">
        /// The context.
        /// </param>
        /// <returns>
        /// An activity executor or null. 
        /// </returns>
        /// <exception cref="NotSupportedException">
        /// Thrown if a activity setup method is not supported
        /// </exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IExecutor GetExecutor(ScanControl scanControl, Activity activity, ExecutionContext ctx)
        {
            // Because the `is` tests also match derived types, the first matching branch wins; a
            // subtype of any listed activity lands in its base type's branch unless that branch
            // checks for the subtype itself, as the target scan branch does.
            if (activity is RangeScan)
            {
                var rScan = activity as RangeScan;
                // ScanMode is nullable, so a missing mode counts as a regular range scan; for
                // example, a null ScanMode or any mode other than ProfileScan produces a
                // RangeScanExecutor, and only ProfileScan produces a ProfilerScanExecutor.
                if (rScan.ScanMode != null && rScan.ScanMode.Value == ScanMode.ProfileScan)
                {
                    return new ProfilerScanExecutor(scanControl, activity, ctx, this.TiltSensor, this.SensorControl);
                }
                else
                {
                    // Each range scan gets its own adapter, but every adapter reads and writes the
                    // same ScanControl.CurrentPreview, so the preview stays shared through the
                    // scan control.
                    ICurrentLivePreview CurrentLivePreview = new CurrentLivePreview(scanControl);
                    return new RangeScanExecutor(scanControl, activity, ctx, this.TiltSensor, this.SensorControl, scanControl.ScannerType, CurrentLivePreview);
                }
            }
            else if (activity is MeasureDistance)
            {
                return new MeasureDistanceExecutor(scanControl, activity, ctx, this.TiltSensor, this.SensorControl);
            }
            else if (activity is ImageScan)
            {
                return new ImageScanExecutor(scanControl, activity, ctx, this.TiltSensor, this.SensorControl);
            }
            else if (activity is ImageScanExtCam)
            {
                return new ImageScanExtCamExecutor(scanControl, activity, ctx, this.TiltSensor, this.SensorControl);
            }
            else if (activity is TargetScan)
            {
				// Created before the subtype test so that both target executors are given an
				// adapter; a CaATargetScan is only recognized here because the test sits inside
				// the TargetScan branch.
				ICurrentLivePreview CurrentLivePreview = new CurrentLivePreview(scanControl);
                if (activity is CaATargetScan)
                {
                    return new CaATargetScanExecutor(scanControl, activity, ctx, this.TiltSensor, this.SensorControl, scanControl.ScannerType, this.TargetFitModule, CurrentLivePreview);
                }
                else
                {
                    // Unlike the CaA variant, the plain target scan executor also gets the
                    // upside-down flag, the feature manager and the kinematic module.
                    return new TargetScanExecutor(
                        scanControl,
                        activity,
                        ctx,
                        this.TiltSensor,
                        this.SensorControl,
                        scanControl.ScannerType,
                        scanControl.UpsideDown,
						this.FeatureManager,
                        this.TargetFitModule,
                        CurrentLivePreview,
                        this.KinematicModule);
                }
            }
            else if (activity is RawScan)
            {
                return new RawScanExecutor(scanControl, activity, ctx, this.TiltSensor, this.SensorControl);
            }
            else if (activity is AdjustWhiteBalance)
            {
                return new AdjustWhiteBalanceExecutor(scanControl, activity, ctx, this.TiltSensor, this.SensorControl);
            }
            else if (activity is CaATiltCalibration)
            {
                return new CaATiltCalibrationExecutor(scanControl, activity, ctx, this.TiltSensor, this.SensorControl);
            }
            else if (activity is CaACalculation)
            {
                // The CaACalculation activity is matched to CnACalculationExecutor, the only
                // executor given the CheckAndAdjust calculator, together with the kinematic
                // module.
                return new CnACalculationExecutor(scanControl, activity, ctx, this.KinematicModule, this.CheckAndAdjustCalculator, this.TiltSensor, this.SensorControl);
            }
            else if (activity is CalculateSetup)
            {
                var calcSetup = activity as CalculateSetup;
                // A CalculateSetup activity is dispatched by its Method, and all four setup
                // executors share the setup calculator. Both resection methods map to the same
                // executor. Any other value throws NotSupportedException, so Create can throw as
                // well as return null.
                switch (calcSetup.Method)
                {
                    case SetupMethod.SetAzimuth: return new SetAzimuthSetupExecutor(scanControl, activity, ctx, this.SetupCalculator, this.TiltSensor, this.SensorControl);
                    case SetupMethod.CheckBacksight: return new CheckBackSightSetupExecutor(scanControl, activity, ctx, this.SetupCalculator, this.TiltSensor, this.SensorControl);
                    case SetupMethod.KnownBacksight: return new KnownBackSightSetupExecutor(scanControl, activity, ctx, this.SetupCalculator, this.TiltSensor, this.SensorControl);
                    case SetupMethod.Resection:
                    case SetupMethod.Resection6Parameter:
                        {
                            return new ResectionSetupExecutor(scanControl, activity, ctx, this.SetupCalculator, this.TiltSensor, this.SensorControl);
                        }

                    default:
                        {
                            throw new NotSupportedException();
                        }
                }
            }
            else if (activity is ExtCamFieldOrientCalculation)
            {
                // The field-orientation calculation is the only executor given the local scan
                // store; the recalculation below gets the image fit module without it.
                return new ExtCamFieldOrientCalculationExecutor(scanControl, activity, ctx, this.LocalScanStore, this.ImageFitModule, this.TiltSensor, this.SensorControl);
            }
            else if (activity is ExtCamFieldOrientReCalculation)
            {
                return new ExtCamFieldOrientReCalculationExecutor(scanControl, activity, ctx, this.ImageFitModule, this.TiltSensor, this.SensorControl);
            }
            else if (activity is WarmUpActivity)
            {
                // This constructor takes the sensor control before the tilt sensor, the reverse of
                // the other executors, so the arguments must stay in this order.
                return new WarmUpExecutor(scanControl, activity, ctx, this.WarmUpControl, this.SensorControl, this.TiltSensor);
            }

            // Activities of any other type produce no executor, so callers must handle a null
            // result.
            return null;
        }

        /// <summary>
        /// Holds no preview of its own: both the getter and the setter go straight to
        /// ScanControl.CurrentPreview, so a preview set through one adapter is seen by every other
        /// adapter and by the scan control.
        /// </summary>
        internal class CurrentLivePreview : ICurrentLivePreview
        {
            private readonly ScanControl scanControl;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal CurrentLivePreview(ScanControl scanControl)
            {
                this.scanControl = scanControl;
            }

            public LivePreview CurrentPreview
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return scanControl.CurrentPreview; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { scanControl.CurrentPreview = value;}
            }
        }
    }
}
