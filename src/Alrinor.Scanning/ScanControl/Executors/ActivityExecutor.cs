/*
 * Runs one scan-control activity and records its outcome. Execute checks the project and the disk
 * space through the context's scan store when a store is present, calls the subclass's
 * RunActivityProcedure, and maps each kind of failure to a result state, error text and
 * notification. After the run it stamps the end time, traces the duration, finalizes the result in
 * the store and files it in the context's result map under the activity id. Subclasses build
 * CurrentResult before Execute runs. They may call WaitForScanOrImaging to poll a running sensor
 * task, which turns prism detection and tilt loss into exceptions that Execute catches.
 */
using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Alrinor.Scanning;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.P20;

namespace Alrinor.Scanning.ScanControl.Executors
{
    internal abstract partial class ActivityExecutor<TActivity, TResult> : IExecutor
        where TActivity : Activity
        where TResult : Result
    {
        /// <summary>
        /// Uses the same trace source name as TimeoutManager's tracer, so both write to the same
        /// listeners.
        /// </summary>
        protected readonly TraceSource Tracer = new TraceSource("SCANCTRL");
        protected readonly ISensorControl SensorControl;
        protected readonly ExecutionContext Context;
        protected readonly ITiltSensor TiltSensor;
        protected readonly TActivity Activity;
        protected readonly Setup CurrentSetup;
        /// <summary>
        /// Must be set by the subclass before Execute runs, or Execute throws. Every path through
        /// Execute writes state, error text and times into it.
        /// </summary>
        protected TResult CurrentResult;

        public Result Result => this.CurrentResult;

        public ResultState Execute()
        {
            // Both null checks sit outside the try, so a missing activity or result reaches the
            // caller as an exception instead of becoming an Error result.
            if (this.Activity == null)
            {
                throw new NullReferenceException("Activity can not be null");
            }

            if (this.CurrentResult == null)
            {
                throw new NullReferenceException("CurrentResult can not be null");
            }

            try
            {
                // State starts as Undefined so that, after the procedure, Execute can tell whether
                // the subclass chose a state itself.
                this.CurrentResult.Begin = DateTime.Now;
                this.CurrentResult.State = ResultState.Undefined;

                // If the control scan store is null, we are in a test context and happy to continue
                if (this.Context.ControlScanStore != null)
                {
                    // Make sure the project ID is specified and valid
                    if (this.Context.Setup.ProjectId == Guid.Empty)
                    {
                        this.EmitNotification(
                            NotificationCode.NoProjectSpecified,
                            NotificationCategory.ScanControl,
                            NotificationSeverity.Error);

                        // The ArgumentException falls to the general catch below. The result ends
                        // as Error, and a second, Fatal Unknown notification follows this specific
                        // one.
                        throw new ArgumentException("No project specified");
                    }
                    if (this.Context.ControlScanStore.GetProjectInfo(this.Context.Setup.ProjectId) == null)
                    {
                        this.EmitNotification(
                            NotificationCode.ProjectSpecifiedIsInvalid,
                            NotificationCategory.ScanControl,
                            NotificationSeverity.Error);

                        throw new ArgumentException("Invalid project specified.");
                    }

                    if (!this.Context.ControlScanStore.HasSufficientDiskSpace(this.Context.Setup.ProjectId, this.Activity))
                    {
                        this.EmitNotification(
                            NotificationCode.InsufficientDataBaseWorkspace,
                            NotificationCategory.ScanControl,
                            NotificationSeverity.Error);

                        // A RangeScan gets its own message, while any other activity type is named
                        // in the text. Either exception ends in the general catch as an Error
                        // result.
                        if (this.Activity is RangeScan)
                        {
                            throw new InsufficientMemoryException(
                                $"Insufficient disk space on destination drive to store the defined scan.");
                        }

                        throw new InsufficientMemoryException($"Not enough disk space to run {Activity.GetType().Name}.");
                    }
                }

                this.RunActivityProcedure();

                // A procedure that sets a state itself, such as Cancelled or Error, keeps it; only
                // an untouched Undefined becomes Success.
                if (this.CurrentResult.State == ResultState.Undefined)
                {
                    this.CurrentResult.State = ResultState.Success;
                }
            }
            catch (TiltOutOfRangeException exception)
            {
                // The tilt and prism exceptions are raised by WaitForScanOrImaging. They end as
                // warning states with a fixed error text rather than as Error.
                this.CurrentResult.State = ResultState.WarningTiltOutOfRange;
                this.CurrentResult.Error = "Tilt Out Of Range - Operation Cancelled";

                this.Tracer.TraceEvent(TraceEventType.Warning, 0, exception.Message);
                this.EmitNotification(NotificationCode.TiltOutOfRange, NotificationCategory.ScanControl, NotificationSeverity.Warning);
            }
            catch (PrismDetectedException wx)
            {               
                this.CurrentResult.State = ResultState.WarningPrismDetectionTriggered;
                this.CurrentResult.Error = "Prism Detected - Operation Cancelled";

                this.Tracer.TraceEvent(TraceEventType.Warning, 0, wx.Message);
                this.EmitNotification(NotificationCode.PrismDetected, NotificationCategory.ScanControl, NotificationSeverity.Warning);
            }
            catch (OperationCanceledException ex)
            {
                // Cancellation is traced as a warning but emits no notification, unlike the other
                // handled cases.
                this.CurrentResult.State = ResultState.Cancelled;
                this.CurrentResult.Error = ex.Message;

                this.Tracer.TraceEvent(TraceEventType.Warning, 0, ex.Message);
            }
            catch (TargetAtElevationCutoffException wx)
            {
                this.CurrentResult.State = ResultState.WarningTargetAtElevationCutoff;
                this.CurrentResult.Error = wx.Message;

                this.Tracer.TraceEvent(TraceEventType.Warning, 0, wx.Message);
                this.EmitNotification(NotificationCode.TargetAtElevationCutoff, NotificationCategory.ScanControl, NotificationSeverity.Warning);
            }
            catch (Exception exception)
            {
                // Any other failure ends here as Error with a Fatal notification and the stack
                // trace in the trace log. This includes the project and disk-space checks above.
                this.CurrentResult.State = ResultState.Error;
                this.CurrentResult.Error = exception.Message;

                this.EmitNotification(NotificationCode.Unknown, NotificationCategory.ScanControl, NotificationSeverity.Fatal);
                this.Tracer.TraceEvent(TraceEventType.Critical, 0, exception.Message);
                this.Tracer.TraceEvent(TraceEventType.Critical, 0, exception.StackTrace);
            }
            finally
            {
                // Runs on every path before End is stamped, so its time falls inside the traced
                // duration.
                DebugHelper.GcAll(100);
            }

            this.CurrentResult.End = DateTime.Now;
            // For example, Begin 10:00:00 and End 10:02:30 trace as "Activity Duration: 00:02:30 -
            // WarmUpActivity".
            this.Tracer.TraceEvent(
                TraceEventType.Information, 
                0, 
                "Activity Duration: {0} - {1}",
                new[] { (this.CurrentResult.End - this.CurrentResult.Begin).ToString(), this.Activity.GetType().Name });

            // StoreResult catches its own failures, so the result is still filed below. A store
            // failure can still turn a successful state into Error before the return.
            this.StoreResult();

            this.Context.CurrentResults[this.Activity.Id] = this.CurrentResult;

            return this.CurrentResult.State;
        }

        protected ScanControl ScanControl { get; set; }

        protected abstract void RunActivityProcedure();

        protected ScannerConfiguration CurrentConfiguration => this.Context.Configuration;

        protected ScanControlProgress CurrentProgress => this.Context.Progress;

        /// <summary>
        /// Finalizes only when a store exists and the result has a non-empty id and a non-null
        /// name; otherwise it does nothing.
        /// </summary>
        protected virtual void StoreResult()
        {
            try
            {
                // Fall back in case it wasn't already stored
                if (this.Context.ControlScanStore != null &&
                    (this.CurrentResult.Id != Guid.Empty && this.CurrentResult.Name != null))
                {
                    this.Context.ControlScanStore.FinalizeResult(this.CurrentResult);
                }
            }
            catch (Exception ex)
            {
                // An earlier error message wins. A finalize failure changes the state and notifies
                // only when no error was recorded yet, but it is traced in every case.
                if (string.IsNullOrEmpty(this.CurrentResult.Error))
                {
                    this.CurrentResult.State = ResultState.Error;
                    this.CurrentResult.Error = ex.Message;

                    this.EmitNotification(NotificationCode.Unknown, NotificationCategory.ScanControl, NotificationSeverity.Fatal);
                }

                this.Tracer.TraceEvent(TraceEventType.Critical, 0, ex.Message);
                this.Tracer.TraceEvent(TraceEventType.Critical, 0, ex.StackTrace);
            }
        }

        /// <summary>
        /// Blocks until the sensor task ends, polling every 500 ms to mirror the sensor state into
        /// the activity state. Prism detection stops the wait at once. Tilt loss while paused
        /// cancels the activity, but the wait goes on until the task ends. Either case is rethrown
        /// from the finally block as its own exception for Execute to map.
        /// </summary>
        protected void WaitForScanOrImaging(Task task, bool checkTiltOutOfRange, bool abortOnTiltOutOfRange)
        {
            var tiltOutOfRange = false;
            var prismDetected = false;
            try
            {
                // Wait returns false on each 500 ms timeout, so the loop body runs once per poll.
                // A faulted or cancelled task makes Wait throw AggregateException instead.
                while (!task.Wait(TimeSpan.FromMilliseconds(500)))
                {
                    // Handle the activity state
                    if (SensorControl.State == SensorControlState.ScanningRecording
                        || SensorControl.State == SensorControlState.ImagingRecording)
                    {
                        this.Context.ActivityState.Set(ScanControlState.RecordingRaw, true);
                    }

                    // Leaves the loop without waiting further for the task. The flag makes the
                    // finally block throw PrismDetectedException.
                    if (this.SensorControl.State == SensorControlState.PrismDetected)
                    {
                        this.Tracer.TraceEvent(TraceEventType.Warning, 0, "Prism detected");
                        prismDetected = true;
                        break;
                    }

                    // Tilt is examined only while the sensor reports a paused state, and raw
                    // recording is marked off for that time.
                    if (this.SensorControl.State == SensorControlState.ScanningPaused ||
                        this.SensorControl.State == SensorControlState.ImagingPaused)
                    {
                        this.Context.ActivityState.Clear(ScanControlState.RecordingRaw);
                        var isOutside = false;
                        try
                        {
                            // With checkTiltOutOfRange false, isOutside stays false, so no abort
                            // can happen.
                            if (checkTiltOutOfRange)
                            {
                                var tilt = this.TiltSensor.Tilt;
                                isOutside = !tilt.Value.Valid;
                            }
                        }
                        catch
                        {
                            // A failed tilt read skips the rest of this poll; the next poll reads
                            // the tilt again.
                            continue;
                        }

                        // The flag makes the abort fire once: after the first out-of-range
                        // reading, CancelActivity is not called again while the loop waits for the
                        // task to stop.
                        if (!tiltOutOfRange)
                        {
                            if (abortOnTiltOutOfRange)
                            {
                                if (isOutside)
                                {
                                    this.Tracer.TraceEvent(TraceEventType.Warning, 0, "Tilt Out Of Range");
                                    tiltOutOfRange = true;
                                    CancelActivity();
                                }
                            }
                        }
                    }
                }
            }
            catch (AggregateException exception)
            {
                this.Tracer.TraceEvent(
                    TraceEventType.Error, 777, "Error: {0}, innerEx {1}", exception, exception.InnerException);

                // Rethrowing the inner exception keeps its original stack trace and lets Execute's
                // typed catches match it, for example a task cancellation as
                // OperationCanceledException. An AggregateException with no inner exception is
                // wrapped instead.
                if (exception.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                }

                throw new InvalidOperationException("Error during waiting for activity to finish.", exception);
            }
            finally
            {
                // An exception thrown in this block replaces any exception already leaving the
                // try. So once tilt was flagged, a fault from the task surfaces as
                // TiltOutOfRangeException.
                this.Context.ActivityState.Clear(ScanControlState.RecordingRaw);
                if (prismDetected)
                {
                    throw new PrismDetectedException();
                }                
                else if (tiltOutOfRange)
                {
                    throw new TiltOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Cancels only when the context's token object also implements ICancellationTokenSourceEx;
        /// otherwise the call does nothing and the task runs to its own end.
        /// </summary>
        private void CancelActivity()
        {
            var icts = this.Context.CancellationToken as ICancellationTokenSourceEx;
            if (icts == null)
            {
                return;
            }

            icts.Cancel();
        }

        /// <summary>
        /// Does nothing when ScanControl is null, so an executor without one runs with no
        /// notifications.
        /// </summary>
        protected void EmitNotification(NotificationCode code, NotificationCategory category, NotificationSeverity severity)
        {
            if (this.ScanControl != null)
            {
                this.ScanControl.OnNotification(new Notification(code, category, severity));
            }
        }
    }
}
