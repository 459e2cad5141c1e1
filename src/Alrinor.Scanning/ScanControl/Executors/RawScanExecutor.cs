/*
 * Runs one raw range scan activity. It asks the sensor control for scan parameters built from the
 * activity's window and settings, then copies them into a RangeScanResult. When a scan store
 * exists, it registers the result there. It waits for the sensor to leave its preparing state,
 * then starts the scan and waits for it. Scan lines go to a forwarder observer that holds the
 * result and the store.
 */
using System.Threading.Tasks;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.ScanControl.Executors
{
    internal class RawScanExecutor : ActivityExecutor<RawScan, RangeScanResult>
    {
        public RawScanExecutor(ScanControl scanControl, Activity activity, ExecutionContext context, ITiltSensor tiltSensor, ISensorControl sensorControl)
            : base(activity, context, tiltSensor, sensorControl)
        {
            ScanControl = scanControl;
            // The result gets a new Guid, the ids of context, setup, project and activity, and the
            // local start time.
            CurrentResult = new RangeScanResult(System.Guid.NewGuid(), context.Id, context.Setup.ProjectId, context.Setup.Id, activity.Id, System.DateTime.Now);
        }

        protected override void RunActivityProcedure()
        {
            ScanParameter scanParameter = SensorControl.GetRawScanParameter(
                Activity.WindowCenterAzRaw, Activity.WindowCenterElRaw, Activity.WindowDeltaAz, Activity.WindowDeltaEl,
                Activity.NumLines, Activity.NumPointsInLine, Activity.ScanMode, Activity.QualityType, Activity.ElSpeed, Activity.OriScanElevationOffset);

            // A null parameter aborts the activity before any result field is filled.
            if (scanParameter == null)
            {
                throw new System.Exception("Invalid Scan Parameter");
            }

            // Fill result
            CurrentResult.Window = new SensorWindow(
                ScanControl.KinModule.LaserAndTiltForward(scanParameter.Window.Center).Item1,
                scanParameter.Window.DeltaAz.Radian,
                scanParameter.Window.DeltaEl.Radian);
            // Azimuth line count sums both scan directions; for example, 100 front and 100 back
            // lines give 200, which also becomes the progress total below.
            CurrentResult.NumAz = scanParameter.NumOfFrontScanLines + scanParameter.NumOfBackScanLines;
            CurrentResult.NumEl = scanParameter.NumEl;
            CurrentResult.NumReturns = scanParameter.NumberOfReturns;
            CurrentResult.ScanMode = scanParameter.ScanMode;
            CurrentResult.NumOfBackScanLines = scanParameter.NumOfBackScanLines;
            CurrentResult.Quality = scanParameter.QualityType;
            CurrentResult.UpsideDown = ScanControl.UpsideDown;
            CurrentResult.HardwareRevision = SensorControl.GetHardwareRevision();

            CurrentProgress.ResetTaskProgress(Activity.Id, CurrentResult.NumAz, scanParameter.EstimatedTime);

            // Registration happens only with a store; the state flag is set only while
            // PrepareTaskResult runs, and its return value names the result.
            if (Context.ControlScanStore != null)
            {
                Context.ActivityState.Set(ScanControlState.RegisterResultToControlScanStore, true);
                CurrentResult.Name = Context.ControlScanStore.PrepareTaskResult(CurrentResult, new[] { scanParameter.BinaryType });
                Context.ActivityState.Clear(ScanControlState.RegisterResultToControlScanStore);
            }

            // Waits while the sensor reports ScanSensorPrepareBusy, with 30000 as the timeout
            // argument, observing the activity's cancellation token.
            SensorControl.WaitWhileState(SensorControlState.ScanSensorPrepareBusy, 30000, Context.CancellationToken);

            Context.ActivityState.Set(ScanControlState.Scanning, true);
            // The observer is created even when ControlScanStore is null.
            IScanLineObserver scanLineObserver = new ScanLineDatabaseForwarderObserver(CurrentResult, Context.ControlScanStore, 0, 0, scanParameter.BinaryType);
            Task scanTask = SensorControl.StartScan(scanParameter, CurrentProgress, Context.CancellationToken, scanLineObserver);
            // The Scanning flag marks the span from scan start until this wait returns.
            WaitForScanOrImaging(scanTask, false, false);
            Context.ActivityState.Clear(ScanControlState.Scanning);
        }
    }
}
