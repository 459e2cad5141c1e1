namespace Alrinor.Scanning.ScanControl.Executors
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.CompilerServices;

    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Data;

    /// <summary>
    /// Base class for all setup executors
    /// </summary>
    internal abstract class SetupExecutorBase : ActivityExecutor<CalculateSetup, CalculateSetupResult>
    {
        /// <summary>
        /// The setup calculator.
        /// </summary>
        protected readonly Algorithm.SetupModule.ISetupCalculator SetupCalculator;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetupExecutorBase"/> class.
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
        /// <param name="setupCalculator">
        /// The setup calculator.
        /// </param>
        /// <param name="tiltSensor">
        /// The tilt sensor.
        /// </param>
        /// <param name="sensorControl">
        /// The sensor control.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected SetupExecutorBase(
            ScanControl scanControl, 
            Activity activity, 
            ExecutionContext context, 
            Algorithm.SetupModule.ISetupCalculator setupCalculator, 
            Hardware.ITiltSensor tiltSensor, 
            ISensorControl sensorControl) 
            : base(activity, context, tiltSensor, sensorControl)
        {
            this.ScanControl = scanControl;
            this.SetupCalculator = setupCalculator;
            // A setup on check and adjust target scans (station 2 of check and adjust) gets the check and adjust result.
            this.CurrentResult = context.ActivityGroup != null && context.ActivityGroup.Activities.Any(a => a is CaATargetScan)
                ? new CaACalculateSetupResult(Guid.NewGuid(), context.Id, context.Setup.ProjectId, context.Setup.Id, activity.Id, DateTime.Now)
                : new CalculateSetupResult(Guid.NewGuid(), context.Id, context.Setup.ProjectId, context.Setup.Id, activity.Id, DateTime.Now);
        }

        /// <summary>
        /// Gets a <see cref="TargetScanResult"/> by its <see cref="Result.ActivityId"/>. If the result is found in
        /// the <see cref="ExecutionContext.CurrentResults"/> list this one is returned. Otherwise all results in the
        /// <paramref name="calculationSetup"/>.<see cref="CalculateSetup.PreTargetScan"/> are searched.
        /// </summary>
        /// <param name="calculationSetup">The calculation setup.</param>
        /// <param name="ctx">The executor context.</param>
        /// <param name="backsightDefinitionId">The activity id.</param>
        /// <returns>The found scan result or throws an exception.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected TargetScanResult TryGetResultById(Guid backsightDefinitionId, ExecutionContext ctx, CalculateSetup calculationSetup)
        {
            if (ctx == null || calculationSetup == null)
            {
                if (ctx == null)
                {
                    throw new ArgumentNullException("ctx");
                }

                if (calculationSetup == null)
                {
                    throw new ArgumentNullException("calculationSetup");
                }
            }

            Result resultByActivityId;

            if (!ctx.CurrentResults.TryGetValue(backsightDefinitionId, out resultByActivityId))
            {
                resultByActivityId =
                    calculationSetup.PreTargetScan.SingleOrDefault(d => backsightDefinitionId == d.ActivityId);
            }

            return (TargetScanResult)resultByActivityId;
        }
    }
}
