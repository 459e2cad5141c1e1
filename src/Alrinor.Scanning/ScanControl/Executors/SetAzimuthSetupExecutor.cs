/*
 * Runs the set-azimuth setup activity. It rejects the run when the feature is unsupported, resets
 * progress, and registers the result name with the control scan store when one is present. It then
 * takes the target scan named by the first backsight definition. When that measurement succeeded,
 * the setup calculator derives a new setup from it and the user-defined orientation, and the new
 * setup is stored on both the context and the result. One backsight entry is recorded either way.
 * The result state is Success only when the result carries a setup.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Algorithm.SetupModule;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.ScanControl.Executors
{
  internal class SetAzimuthSetupExecutor : SetupExecutorBase
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public SetAzimuthSetupExecutor(ScanControl scanControl, Activity activity, ExecutionContext context, ISetupCalculator setupCalculator, ITiltSensor tiltSensor, ISensorControl sensorControl)
      : base(scanControl, activity, context, setupCalculator, tiltSensor, sensorControl)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void RunActivityProcedure()
    {
      if (!this.ScanControl.Features.SetAzimuthSetMethodSupported)
      {
        throw new NotSupportedException("Set Azimuth Setup Method Not Supported");
      }

      CurrentProgress.ResetTaskProgress(Activity.Id);
      CurrentProgress.SetControlFlags(Progress.ControlFlags.None);

      if (Context.ControlScanStore != null)
      {
        // The RegisterResultToControlScanStore flag brackets the store call, so the activity state
        // shows this step while the result name is being prepared.
        Context.ActivityState.Set(ScanControlState.RegisterResultToControlScanStore);
        CurrentResult.Name = Context.ControlScanStore.PrepareTaskResult(CurrentResult);
        Context.ActivityState.Clear(ScanControlState.RegisterResultToControlScanStore);
      }

      // Only the first backsight definition is read; its TargetScanActivityId selects which
      // earlier target scan result drives the setup.
      BacksightDefinition bsDefintion = Activity.BacksightDefinitions[0];
      TargetScanResult targetScanResult = TryGetResultById(bsDefintion.TargetScanActivityId, Context, Activity);

      if (targetScanResult == null)
      {
        throw new Exception("No valid Target Scan");
      }

      if (targetScanResult.TargetScanResultState == TargetScanResultState.MeasurementSucceeded)
      {
        // Context.Setup is replaced before UpdateCenterCoordinates, so the target's center is
        // recomputed against the newly calculated setup rather than the previous one.
        Context.Setup = SetupCalculator.CalculateSetAz(Context.Setup, targetScanResult, Activity.UserDefinedOrientation);
        targetScanResult.UpdateCenterCoordinates(Context.Setup);
        CurrentResult.Setup = Context.Setup;

        this.Tracer.TraceInformation("CurrentSetup changed to {0} ({1} - Station {2} - Orientation {3:0.00})",
          Context.Setup.Name,
          Context.Setup.Method,
          Context.Setup.StationPoint.Name,
          Context.Setup.Orientation);
      }
      else
      {
        this.Tracer.TraceEvent(TraceEventType.Warning, 0, "TargetScan BAD - No Setup Calculation");      
      }
      
      // The last Backsight argument is true only when the result received a setup, so a failed
      // target scan is still recorded, but marked as unused.
      CurrentResult.Backsights = new[] { new Backsight(
          Context.Setup.StationPoint.CurrentCoordinate,
          targetScanResult,
          targetScanResult.Center,
          CurrentResult.Setup != null
        )};

      CurrentResult.State = CurrentResult.Setup != null ? ResultState.Success : ResultState.Error;
    }
  }
}
