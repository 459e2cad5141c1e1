/*
 * Runs a profiler range scan. It makes sure tilt compensation is on, asks the sensor for scan
 * parameters, fills the result's window and line counts, prepares the stored result, then starts
 * the scan and waits for it. Cancellation, suspend and resume from the context go through an
 * intermediate token to the storage observer, and cancellation alone also reaches the token handed
 * to the scan. While scanning, ScanControl exposes a preview observer and a storage observer that
 * both receive lines. Both are cleared afterwards, and the final azimuth line count comes from the
 * number of archived lines.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.ScanControl.Executors
{
  internal class ProfilerScanExecutor : ActivityExecutor<RangeScan, RangeScanResult>
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ProfilerScanExecutor(ScanControl scanControl, Activity activity, ExecutionContext context, ITiltSensor tiltSensor, ISensorControl sensorControl)
      : base(activity, context, tiltSensor, sensorControl)
    {
      this.ScanControl = scanControl;
      // The result gets a fresh id and the local start time and is tied to the context, project
      // and setup ids of Context.Setup, so that setup must exist before construction.
      CurrentResult = new RangeScanResult(Guid.NewGuid(), Context.Id, Context.Setup.ProjectId, Context.Setup.Id, Activity.Id, DateTime.Now) { EnvironmentalCorrection = Activity.EnvironmentalCorrection };
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void RunActivityProcedure()
    {
      // ensure tilt compenstation
      var scannerConfiguration = new ScannerConfiguration(CurrentConfiguration);
      // The configuration is copied, and it is sent back to ScanControl only when compensation was
      // Off; any other mode is left as it is.
      if (scannerConfiguration.TiltCompensation == TiltCompensation.Off)
      {
        scannerConfiguration.TiltCompensation = TiltCompensation.Dynamic;
        ScanControl.SetConfiguration(scannerConfiguration);
      }

      CurrentResult.CompensatorState = false;
      SensorControl.WaitForState(SensorControlState.HardwareReady, 15000, Context.CancellationToken);

      var scanParameter = SensorControl.GetProfilerScanParameter(Activity.Window.Center.El, Activity.Window.DeltaEl, Activity.NumEl, Activity.QualityType, null, Activity.MinMaxFilter);

      if (scanParameter == null)
      {
        throw new Exception("Invalid Scan Parameter");
      }

      // The window center goes through the kinematic laser-and-tilt forward transform, using the
      // first tuple item, while the angular extents are stored in radians as given by the
      // parameters.
      CurrentResult.Window = new SensorWindow(
        ScanControl.KinModule.LaserAndTiltForward(scanParameter.Window.Center).Item1,
        scanParameter.Window.DeltaAz.Radian,
        scanParameter.Window.DeltaEl.Radian);
      // This is the planned line count: for example, 200 front and 200 back lines give 400. It
      // sizes the progress reset below and is replaced after the scan by the archived line count.
      CurrentResult.NumAz = scanParameter.NumOfFrontScanLines + scanParameter.NumOfBackScanLines;
      CurrentResult.NumEl = scanParameter.NumEl;
      CurrentResult.ScanMode = scanParameter.ScanMode;
      CurrentResult.NumOfBackScanLines = scanParameter.NumOfBackScanLines;
      CurrentResult.Quality = scanParameter.QualityType;
      CurrentResult.UpsideDown = ScanControl.UpsideDown;
      CurrentResult.HardwareRevision = SensorControl.GetHardwareRevision();

      ScanControl.CurrentProgress.ResetTaskProgress(Activity.Id, CurrentResult.NumAz, scanParameter.EstimatedTime);
      if (Context.ControlScanStore != null)
      {
        Context.ActivityState.Set(ScanControlState.PreparingResult, true);
        CurrentResult.Name = Context.ControlScanStore.PrepareTaskResult(CurrentResult, scanParameter.BinaryType);

        // fixed name will overwrite control preparation name
        if (!string.IsNullOrEmpty(Activity.Name))
        {
          CurrentResult.Name = Activity.Name;
        }

        this.Tracer.TraceInformation("Result Id:{0} Name:{1}", CurrentResult.Id, CurrentResult.Name);
        Context.ActivityState.Clear(ScanControlState.PreparingResult);
      }

      Tracer.TraceInformation("PpsUtcStartDate:{0} PpsUtcDate:{1}", ScanControl.PpsControl.PpsUtcStartDate, ScanControl.PpsControl.PpsUtcDate);
      Context.ActivityState.Set(ScanControlState.Scanning, true);

      // Context events reach this token through the handlers below, which are detached after the
      // scan so that later context requests no longer affect it.
      var compoundTask = new CancellationTokenEx();
      Context.CancellationToken.CancellationRequested += compoundTask.Cancel;
      Context.CancellationToken.ResumeRequested += compoundTask.Resume;
      Context.CancellationToken.SuspendRequested += compoundTask.Suspend;

      compoundTask.SuspendRequested += () => Tracer.TraceEvent(TraceEventType.Information, 0, "Data acquisition suspended");
      compoundTask.ResumeRequested += () => Tracer.TraceEvent(TraceEventType.Information, 0, "Data acquisition resumed");

      // the scan is either cancelled/suspended by the context or after the profile data acquisition was completed in time
      var scanTask = new CancellationTokenEx();
      // Only cancellation is passed on to scanTask. Suspend and resume stop at compoundTask, which
      // the storage observer holds, so through this token the scan run itself is stopped but never
      // paused.
      compoundTask.CancellationRequested += scanTask.Cancel;

      // profile scan data is handled differently - send to Context.ControlScanStore
      // whereas other data is sent to our own store
      this.ScanControl.ScanProfilerStorageObserver = new ProfilerScanLineObserver(CurrentResult, Context.ControlScanStore, compoundTask);
      this.ScanControl.ScanProfilePreviewLineObserver = new ScanProfilePreviewLineObserver();

      // Each scan line goes to both the preview observer and the storage observer held on
      // ScanControl.
      var v = new MultiplexScanLineObserver(this.ScanControl.ScanProfilePreviewLineObserver, this.ScanControl.ScanProfilerStorageObserver);
      var t = SensorControl.StartScan(scanParameter, ScanControl.CurrentProgress, scanTask, v);

      // Waits on the scan task; everything after this reads its Result for tracing and for the
      // final line count.
      this.WaitForScanOrImaging(t, false, false);

      this.ScanControl.ScanProfilePreviewLineObserver = null;
      this.ScanControl.ScanProfilerStorageObserver = null;

      this.Tracer.TraceEvent(TraceEventType.Information, 0, "AcqRunner state: {0}", t.Status);
      this.Tracer.TraceEvent(TraceEventType.Information, 0, "Outstanding Responses 3DC/3DP: {0}/{1}", t.Result.NumberOf3dCallbacks, t.Result.NumberOf3dPeaks);
      this.Tracer.TraceEvent(TraceEventType.Information, 0, "Quality: packet gap={0}, missing points={1}", t.Result.NumberOfPacketGaps, t.Result.NumberOfMissingPoints);
      this.Tracer.TraceEvent(TraceEventType.Information, 0, "Archiving: completed={0} archived lines={1} (missing={2}, using dummy lines={3})", t.Result.Completed, t.Result.NumberOfArchivedLines, t.Result.NumberOfMissingLines, t.Result.NumberOfDummyLines);

      Context.CancellationToken.CancellationRequested -= compoundTask.Cancel;
      Context.CancellationToken.ResumeRequested -= compoundTask.Resume;
      Context.CancellationToken.SuspendRequested -= compoundTask.Suspend;

      // The stored azimuth count reflects the lines actually archived, which can differ from the
      // planned front plus back count set earlier.
      CurrentResult.NumAz = t.Result.NumberOfArchivedLines;

      Context.ActivityState.Clear(ScanControlState.Scanning);
    }
  }
}
