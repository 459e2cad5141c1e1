/*
 * Recomputes the instrument setup from previously measured target scans with known coordinates and
 * records it on the current result. Each backsight definition is matched to a target scan result
 * from the context, and only successful measurements become inputs. The setup calculator then
 * produces a new Context.Setup, the scan centers are refreshed against that setup, and one
 * Backsight is stored per input.
 */
namespace Alrinor.Scanning.ScanControl.Executors
{
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using Alrinor.Scanning.Algorithm.SetupModule;
  using Alrinor.Scanning.Control;
  using Alrinor.Scanning.Data;
  using Alrinor.Scanning.Hardware;

  internal class KnownBackSightSetupExecutor : SetupExecutorBase
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public KnownBackSightSetupExecutor(ScanControl scanControl, Activity activity, ExecutionContext context, ISetupCalculator setupCalculator, ITiltSensor tiltSensor, ISensorControl sensorControl)
      : base(scanControl, activity, context, setupCalculator, tiltSensor, sensorControl)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void RunActivityProcedure()
    {
      this.CurrentProgress.ResetTaskProgress(this.Activity.Id, null, null);
      this.CurrentProgress.SetControlFlags(Progress.ControlFlags.None);

      if (Context.ControlScanStore != null)
      {
        Context.ActivityState.Set(ScanControlState.PreparingResult, true);

        CurrentResult.Name = Context.ControlScanStore.PrepareTaskResult(CurrentResult);
        Context.ActivityState.Clear(ScanControlState.PreparingResult);
      }

      var input = new List<KnownBacksightInput>();
      foreach (var definition in Activity.BacksightDefinitions)
      {
        // Definitions whose scan result is not found come back null and are skipped without a
        // trace, unlike failed measurements, which are logged below.
        var scanResult = TryGetResultById(definition.TargetScanActivityId, Context, Activity);
        if (scanResult != null)
        {
          if (scanResult.TargetScanResultState == TargetScanResultState.MeasurementSucceeded)
          {
            input.Add(new KnownBacksightInput(scanResult, definition.OrgCoordinate));
          }
          else
          {
            this.Tracer.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "TargetScan BAD - Discarded for Setup Calculation");
          }
        }
      }

      // Zero usable inputs aborts the activity before the setup is touched, whether there were no
      // definitions, no results were found, or every measurement failed.
      if (!input.Any())
      {
        throw new System.Exception("No valid Target Scan");
      }

      Context.Setup = SetupCalculator.CalculateKnownBacksight(Context.Setup, input);

      foreach (var knownBacksightInput in input)
      {
        // This runs before the backsight list is built, so the scanResult.Center read there is
        // taken after each result has been updated for the new setup.
        knownBacksightInput.ScanResult.UpdateCenterCoordinates(Context.Setup);
      }

      CurrentResult.Setup = Context.Setup;
      Tracer.TraceInformation("CurrentSetup changed to {0} ({1} - Station {2} - Orientation {3:0.00})", Context.Setup.Name, Context.Setup.Method, Context.Setup.StationPoint.Name, Context.Setup.Orientation);
      var backsights = new List<Backsight>();
      foreach (var knownBacksightInput in input)
      {
        var scanResult = knownBacksightInput.ScanResult;
        backsights.Add(new Backsight(Context.Setup.StationPoint.CurrentCoordinate, scanResult, scanResult.Center, true, knownBacksightInput.Coordinate, 0.0));
      }

      CurrentResult.Backsights = backsights.ToArray();
    }
  }
}
