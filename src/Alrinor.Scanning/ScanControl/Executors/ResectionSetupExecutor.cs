/*
 * Calculates the station setup by resection from earlier target scan results. For each backsight
 * definition that has a found result, the result, its original coordinate and its use flag go into
 * three index-aligned lists. At least two results are needed before Setup.CalculateResection runs.
 * The changed setup and one Backsight for each found result are then stored in the current result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning.Algorithm.SetupModule;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.ScanControl.Executors {
  // Calculates the setup by resection from the results of backsight target scans
  internal class ResectionSetupExecutor : SetupExecutorBase {

    // Initializes a new instance of the <see cref="ResectionSetupExecutor" /> class.
    public ResectionSetupExecutor(ScanControl scanControl, Activity activity, ExecutionContext context, ISetupCalculator setupCalculator, ITiltSensor tiltSensor, ISensorControl sensorControl)
      : base(scanControl, activity, context, setupCalculator, tiltSensor, sensorControl) {
    }

    /// <summary>
    /// Runs the resection procedure.
    /// </summary>
    protected override void RunActivityProcedure() {
      // Checked before any progress or store work is done.
      if (!ScanControl.Features.ResectionSetupMethodSupported) {
        throw new NotSupportedException("Resection Setup Method Not Supported");
      }

      CurrentProgress.ResetTaskProgress(Activity.Id);
      CurrentProgress.SetControlFlags(Progress.ControlFlags.None);

      // save to DB
      if (Context.ControlScanStore != null) {
        // The Initialized state is set only while PrepareTaskResult runs, and its return value
        // becomes the result name.
        Context.ActivityState.Set(ScanControlState.Initialized, true);
        CurrentResult.Name = Context.ControlScanStore.PrepareTaskResult(CurrentResult);
        Context.ActivityState.Clear(ScanControlState.Initialized);
      }

      var backsightScanResults = new List<TargetScanResult>();
      var coordinates = new List<Coordinate>();
      var usedForCalculationList = new List<bool>();

      // Definitions whose target scan has no result are skipped, so the three lists keep matching
      // indices.
      foreach (var backsightDef in Activity.BacksightDefinitions) {
        var scanResult = TryGetResultById(backsightDef.TargetScanActivityId, Context, Activity);
        if (scanResult != null) {
          backsightScanResults.Add(scanResult);
          coordinates.Add(backsightDef.OrgCoordinate);
          usedForCalculationList.Add(backsightDef.UseForCalculation);
        }
      }

      // Fewer than two found results stops the activity before the setup is changed.
      if (backsightScanResults.Count() < 2) {
        throw new Exception("Not enough targets to start resection calculation");
      }

      // The last argument is true only for the Resection6Parameter method.
      Context.Setup.CalculateResection(backsightScanResults.ToArray(), coordinates.ToArray(), usedForCalculationList.ToArray(), Activity.Method == SetupMethod.Resection6Parameter);
      Tracer.TraceInformation("CurrentSetup changed to {0} ({1} - Station {2} - Orientation {3:0.00})", Context.Setup.Name,
        Context.Setup.Method, Context.Setup.StationPoint.Name, Context.Setup.Orientation);

      CurrentResult.Setup = Context.Setup;
      CurrentResult.Backsights = new Backsight[backsightScanResults.Count];

      int resultIndex = 0;
      // The lookups are repeated in the same order as the first pass, so resultIndex matches the
      // list positions, and definitions without a result are skipped again.
      for (int i = 0; i < Activity.BacksightDefinitions.Length; ++i) {
        BacksightDefinition backsightDef = Activity.BacksightDefinitions[i];
        var backsightDefRes = TryGetResultById(backsightDef.TargetScanActivityId, Context, Activity);
        if (backsightDefRes == null) {
          continue;
        }
        // The use flag from the first pass is written back into the definition and goes into the
        // Backsight.
        backsightDef.UseForCalculation = usedForCalculationList[resultIndex];
        var setupResultTmp = new Backsight(
          Context.Setup.StationPoint.CurrentCoordinate,
          backsightDefRes,
          backsightDefRes.Center,
          backsightDef.UseForCalculation,
          backsightDef.OrgCoordinate,
          0);
        CurrentResult.Backsights[resultIndex] = setupResultTmp;
        ++resultIndex;
      }
    }
  }
}
