/*
 * Tracks the scanner's progress through an activity group and turns it into bound view properties:
 * a progress bar, time left, title, task name and "n / m" counters. Progress arrives in one of two
 * ways: event subscriptions patch the held progress object, or a 500 ms timer requests it
 * asynchronously. Both paths end in UpdateProgress. UpdateProgress finds the current activity by
 * id in the group and dispatches to the Visit overload for its kind, which sets the texts for that
 * kind. UpdateView pops the panel once the scanner stops executing the group, and OnPopPanel drops
 * the subscriptions or the timer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View.Model
{
    public class WaitForTaskVM : ViewModelBase, IActivityVisitor
    {
        private readonly TraceSource tracer;
        /// <summary>
        /// Both ids are only assigned when an event session exists, and OnPopPanel unsubscribes
        /// them under the same condition.
        /// </summary>
        private readonly long scannerStateChangeSubscriptionId;
        private readonly long scannerNotificationChangeSubscriptionId;
        /// <summary>
        /// Only created when no event session is available; disposed and nulled when the panel
        /// pops.
        /// </summary>
        private System.Threading.Timer timer;
        private readonly AsyncFunc<ScanControlProgress> getCurrentProgress;
        private AsyncAction resetScannerAndReturnAction;
        private bool disablePauseResume;
        private long end;
        private long value;
        private string taskName;
        private string taskProgress;
        private TimeSpan? estimatedTimeLeft;
        private Setup currentSetup;
        private ScanControlProgress currentProgress;
        private ActivityGroup activityGroup;
        private Activity currentActivity;
        private string imageNofM;

        /// <summary>
        /// Shows the progress of the activity group that the scanner runs, from push events when an event session
        /// is open, else by polling every 500 ms, and pops itself once the scanner no longer executes it.
        /// </summary>
        public WaitForTaskVM(IViewContext context, string title, ActivityGroup activityGroup)
            : base(context)
        {
            tracer = ViewModelBase.Tracer;
            Title = title;
            ActivityGroup = activityGroup;
            CurrentSetup = ScanControl.GetCurrentSetup();
            // Each timer tick calls this; the fetched progress is delivered to UpdateProgress as
            // the callback.
            getCurrentProgress = new AsyncFunc<ScanControlProgress>(ScanControl.GetProgress, UpdateProgress) { Policy = PendingCallPolicy.OnePendingCallWithOverwrite };
            // Fills the bar to its end first, then pops the panel; started by UpdateView when the
            // group is no longer running.
            resetScannerAndReturnAction = new AsyncAction(() => Value = End, () => PanelStack.Pop()) { Policy = PendingCallPolicy.NoPendingCalls };
            // Synchronous first fetch, so the view and CurrentProgress are filled before the first
            // event or tick.
            UpdateProgress(ScanControl.GetProgress());
            if (EventManager.SessionAvailable)
            {
                scannerStateChangeSubscriptionId = EventManager.SubscribeProgressChanged(OnProgressChanged);
                scannerNotificationChangeSubscriptionId = EventManager.SubscribeNotification(OnNotification);
            }
            else
            {
                // Zero due time makes the first poll run at once, then every 500 ms.
                timer = new System.Threading.Timer(OnTimer, null, TimeSpan.Zero, TimeSpan.FromMilliseconds(500));
            }
        }

        public Setup CurrentSetup
        {
            get { return currentSetup; }
            private set { currentSetup = value; }
        }

        private ScanControlProgress CurrentProgress
        {
            get { return currentProgress; }
            set { currentProgress = value; }
        }

        private ActivityGroup ActivityGroup
        {
            get { return activityGroup; }
            set { activityGroup = value; }
        }

        private Activity CurrentActivity
        {
            get { return currentActivity; }
            set { currentActivity = value; }
        }

        public bool HideSetupInfo
        {
            get { return CurrentActivity is WarmUpActivity; }
        }

        /// <summary>
        /// Disabling switches to toolbar 2, enabling to toolbar 0; setting the same value again
        /// changes nothing.
        /// </summary>
        public bool DisablePauseResume
        {
            get { return disablePauseResume; }
            set
            {
                if (disablePauseResume == value)
                {
                    return;
                }
                disablePauseResume = value;
                if (disablePauseResume)
                {
                    ToolBarNr = 2;
                    return;
                }
                ToolBarNr = 0;
            }
        }

        public override void OnPopPanel(ref bool refusePopping)
        {
            base.OnPopPanel(ref refusePopping);
            // Cleans up only if the base did not refuse the pop; with a session there is no timer,
            // hence the early return.
            if (!refusePopping)
            {
                if (EventManager.SessionAvailable)
                {
                    EventManager.Unsubscribe(scannerStateChangeSubscriptionId);
                    EventManager.Unsubscribe(scannerNotificationChangeSubscriptionId);
                    return;
                }
                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }
            }
        }

        private void UpdateProgress(ScanControlProgress progress)
        {
            CurrentProgress = progress;
            // A null progress is stored but leaves the bar, time and texts as they were.
            if (progress == null)
            {
                return;
            }
            // An unknown end becomes int.MaxValue, so the bar stays near zero instead of dividing
            // by zero.
            End = progress.TaskEnd.HasValue ? progress.TaskEnd.Value : int.MaxValue;
            Value = progress.TaskProgress;
            try
            {
                // The total estimate is scaled by the remaining fraction, e.g. 60 s, End 200,
                // progress 50 gives 60 * 150 / 200 = 45 s; Math.Max keeps it non-negative when
                // progress passes End.
                if (progress.EstimatedTime.HasValue && End != 0L)
                {
                    double totalSeconds = progress.EstimatedTime.Value.TotalSeconds;
                    double secondsLeft = totalSeconds * Math.Max(0L, End - progress.TaskProgress) / End;
                    EstimatedTimeLeft = TimeSpan.FromSeconds(secondsLeft);
                }
                else if (progress.EstimatedActivityTimes != null && progress.EstimatedActivityTimes.ContainsKey(progress.ActivityId) && End != 0L)
                {
                    // Per-activity times are in milliseconds and all arithmetic is integral, e.g.
                    // 90500 ms, End 10, progress 3 gives 90 * 7 / 10 = 63 s.
                    int totalSeconds = progress.EstimatedActivityTimes[progress.ActivityId] / 1000;
                    long secondsLeft = totalSeconds * Math.Max(0L, End - progress.TaskProgress) / End;
                    EstimatedTimeLeft = TimeSpan.FromSeconds(secondsLeft);
                }
                else
                {
                    EstimatedTimeLeft = null;
                }
            }
            catch
            {
                EstimatedTimeLeft = null;
            }
            // While suspended, the bar and time still update, but the activity and its texts are
            // kept as they were.
            if (ScanControlStateExtensions.CheckFlag(ScannerState, ScanControlState.Suspended))
            {
                return;
            }
            if (ActivityGroup != null)
            {
                // If no member has the reported id, the previous activity stays current.
                ActivityGroupMember member = ActivityGroup.Members.FirstOrDefault(m => m.Activity.Id == progress.ActivityId);
                if (member != null)
                {
                    CurrentActivity = member.Activity;
                }
            }
            Activity activity = CurrentActivity;
            if (activity != null)
            {
                // Double dispatch: the activity calls back the Visit overload for its own type,
                // which sets the texts.
                activity.Accept(this);
            }
        }

        /// <summary>
        /// Both End and Value raise ValueInPercent as well, since it is derived from them.
        /// </summary>
        public long End
        {
            get { return end; }
            set
            {
                if (end == value)
                {
                    return;
                }
                end = value;
                OnPropertyChanged("End");
                OnPropertyChanged("ValueInPercent");
            }
        }

        public long Value
        {
            get { return value; }
            set
            {
                if (this.value == value)
                {
                    return;
                }
                this.value = value;
                OnPropertyChanged("Value");
                OnPropertyChanged("ValueInPercent");
            }
        }

        public long ValueInPercent
        {
            get
            {
                if (Value == 0L || End == 0L)
                {
                    return 0L;
                }
                // E.g. Value 30, End 120 gives 25; values past End are capped at 100, and the
                // result is truncated.
                return (long)Math.Min((double)Value / End * 100d, 100d);
            }
        }

        public string TaskName
        {
            get { return taskName; }
            set
            {
                if (taskName == value)
                {
                    return;
                }
                taskName = value;
                OnPropertyChanged("TaskName");
            }
        }

        public string TaskProgress
        {
            get { return taskProgress; }
            set
            {
                if (taskProgress == value)
                {
                    return;
                }
                taskProgress = value;
                OnPropertyChanged("TaskProgress");
            }
        }

        public TimeSpan? EstimatedTimeLeft
        {
            get { return estimatedTimeLeft; }
            set
            {
                if (estimatedTimeLeft == value)
                {
                    return;
                }
                estimatedTimeLeft = value;
                OnPropertyChanged("EstimatedTimeLeft");
            }
        }

        public override void UpdateView()
        {
            // Leaves once the group is no longer executing or the scanner reports an error.
            if (!ScanControlStateExtensions.CheckFlagAndNoError(ScannerState, ScanControlState.ExecutingActivityGroup))
            {
                ViewModelBase.Tracer.TraceInformation("WaitForTask: running finished.");
                resetScannerAndReturnAction.Call();
                return;
            }
            if (DebugHelper.RepeatAction())
            {
                DebugHelper.GcAll(250);
            }
        }

        /// <summary>
        /// For a target scan, looks up the target type by name and falls back to Guid.Empty on no
        /// match; other activities use the configured type.
        /// </summary>
        public override Guid CurrentTargetTypeId
        {
            get
            {
                TargetScan targetScan = CurrentActivity as TargetScan;
                if (targetScan != null)
                {
                    TargetType targetType = Configuration.GetTargetTypes().FirstOrDefault(t => t.Name == targetScan.Target.TypeName);
                    if (targetType != null)
                    {
                        return targetType.Id;
                    }
                    return Guid.Empty;
                }
                return Configuration.CurrentTargetTypeId;
            }
        }

        /// <summary>
        /// Range scans supply their own filter and mode; other activities fall back to the default
        /// scan parameters.
        /// </summary>
        public bool ApplyRangeFilter
        {
            get
            {
                RangeScan rangeScan = CurrentActivity as RangeScan;
                if (rangeScan != null)
                {
                    return rangeScan.ApplyRangeLimiterFilter;
                }
                return DefaultScanParameters.MinMaxFilter.ApplyRangeFilter;
            }
        }

        public override int RangeModeIndex
        {
            get
            {
                RangeScan rangeScan = CurrentActivity as RangeScan;
                if (rangeScan != null)
                {
                    return (int)rangeScan.RangeScanMode;
                }
                return (int)DefaultScanParameters.OverviewRangeScanMode;
            }
        }

        public void OnCancel()
        {
            if (!OnCanCancel())
            {
                return;
            }
            this.ScanControl.Cancel();
        }

        /// <summary>
        /// Cancel, suspend and resume all need a running group without error and a progress whose
        /// matching flag is set.
        /// </summary>
        public bool OnCanCancel()
        {
            return ScanControlStateExtensions.CheckFlagAndNoError(ScannerState, ScanControlState.ExecutingActivityGroup) && CurrentProgress != null && CurrentProgress.CanCancel;
        }

        public void OnSuspend()
        {
            if (!OnCanSuspend())
            {
                return;
            }
            this.ScanControl.Suspend();
            // Suspending shows toolbar 1, and OnResume returns to toolbar 0.
            ToolBarNr = 1;
        }

        public bool OnCanSuspend()
        {
            return ScanControlStateExtensions.CheckFlagAndNoError(ScannerState, ScanControlState.ExecutingActivityGroup) && CurrentProgress != null && CurrentProgress.CanSuspend;
        }

        public void OnResume()
        {
            this.ScanControl.Resume();
            ToolBarNr = 0;
        }

        public bool OnCanResume()
        {
            return ScanControlStateExtensions.CheckFlagAndNoError(ScannerState, ScanControlState.ExecutingActivityGroup) && CurrentProgress != null && CurrentProgress.CanResume;
        }

        public void Visit(RangeScan rangeScan)
        {
            Title = StringTable.Translate("Scanning@TitleBar");
            TaskName = StringTable.Translate("Scan");
            List<Activity> rangeScans = ActivityGroup.Members.Where(m => m.Activity is RangeScan).Select(m => m.Activity).ToList();
            // The position counts range scans only, e.g. members Target, Range, Range with the
            // second range current give "2 / 2"; an activity missing from the list gives "0 / n".
            int index = rangeScans.IndexOf(CurrentActivity);
            TaskProgress = string.Format("{0} / {1}", index + 1, rangeScans.Count);
            // Raised so bindings reread the derived properties for the new activity.
            OnPropertyChanged("ApplyRangeFilter");
            OnPropertyChanged("RangeModeIndex");
        }

        public void Visit(ImageScan image)
        {
            Title = StringTable.Translate("Imaging@TitleBar");
            TaskName = StringTable.Translate("Image");
            // Shows raw progress against end, e.g. "3 / 10", or an empty text when the end is
            // unknown.
            if (CurrentProgress.TaskEnd.HasValue)
            {
                TaskProgress = string.Format("{0} / {1}", CurrentProgress.TaskProgress, CurrentProgress.TaskEnd.Value);
                return;
            }
            TaskProgress = "";
        }

        public void Visit(TargetScan targetScan)
        {
            Title = StringTable.Translate("Scanning@TitleBar");
            TaskName = StringTable.Translate("Target");
            List<Activity> targetScans = ActivityGroup.Members.Where(m => m.Activity is TargetScan).Select(m => m.Activity).ToList();
            int index = targetScans.IndexOf(CurrentActivity);
            TaskProgress = string.Format("{0} / {1}", index + 1, targetScans.Count);
            OnPropertyChanged("CurrentTargetTypeId");
            OnPropertyChanged("RangeModeIndex");
        }

        public void Visit(AdjustWhiteBalance adjustWhiteBalance)
        {
            Title = StringTable.Translate("Adjusting@TitleBar");
            TaskName = null;
            StatusText = StringTable.Translate("Adjusting@StatusBar");
            long? taskEnd = CurrentProgress.TaskEnd;
            // Same "progress / end" text as for imaging; the status bar text is set here as well.
            TaskProgress = taskEnd.HasValue ? string.Format("{0} / {1}", CurrentProgress.TaskProgress, taskEnd.Value) : "";
        }

        public void Visit(object howNows)
        {
        }

        /// <summary>
        /// Has a private setter that raises nothing, so the visit raises the change itself.
        /// </summary>
        public string ImageNofM
        {
            get { return imageNofM; }
            private set { imageNofM = value; }
        }

        public void Visit(ImageScanExtCam adjustWhiteBalance)
        {
            long? taskEnd = CurrentProgress.TaskEnd;
            if (taskEnd.HasValue)
            {
                // One-based image number capped at the end, e.g. progress 4 of 5 shows "5 / 5",
                // and progress 5 still shows "5 / 5"; the title is left unchanged.
                long current = Math.Min(CurrentProgress.TaskProgress + 1L, taskEnd.Value);
                ImageNofM = string.Format("{0} / {1}", current, taskEnd.Value);
                OnPropertyChanged("ImageNofM");
            }
        }

        public void Visit(WarmUpActivity warmUpActivity)
        {
            Title = StringTable.Translate("WarmingUp@TitleBar");
            TaskName = null;
            StatusText = StringTable.Translate("WarmingUp@StatusBar");
            long? taskEnd = CurrentProgress.TaskEnd;
            TaskProgress = taskEnd.HasValue ? string.Format("{0} / {1}", CurrentProgress.TaskProgress, taskEnd.Value) : "";
        }

        /// <summary>
        /// These activities leave the title and texts as the previous activity set them.
        /// </summary>
        public void Visit(CaACalculation caACalculation)
        {
        }

        public void Visit(CaATiltCalibration caATiltCalibration)
        {
        }

        public void Visit(CalculateSetup calculateSetup)
        {
        }

        public void Visit(ExtCamFieldOrientCalculation extCamFieldOrientCalculation)
        {
        }

        public void Visit(MeasureDistance measureDistance)
        {
        }

        public void Visit(ExtCamFieldOrientReCalculation extCamFieldOrientReCalculation)
        {
        }

        private void OnProgressChanged(object sender, ProgressEventArgs e)
        {
            // A different activity, end or estimate means a new task, so the held progress is
            // reset to it; otherwise only the count below changes.
            if (CurrentProgress.ActivityId != e.ActivityId || CurrentProgress.TaskEnd != e.TaskEnd || CurrentProgress.EstimatedTime != e.EstimatedTime)
            {
                // The event's end is converted to int? for ResetTaskProgress.
                int? taskEnd = e.TaskEnd.HasValue ? (int?)(int)e.TaskEnd.Value : null;
                CurrentProgress.ResetTaskProgress(e.ActivityId, taskEnd, e.EstimatedTime);
            }
            if (CurrentProgress.CanCancel != e.CanCancel || CurrentProgress.CanSuspend != e.CanSuspend || CurrentProgress.CanResume != e.CanResume)
            {
                // The control flags are rebuilt from the three booleans only when one of them
                // differs.
                Progress.ControlFlags flags = 0;
                if (e.CanCancel)
                {
                    flags |= Progress.ControlFlags.CanCancel;
                }
                if (e.CanSuspend)
                {
                    flags |= Progress.ControlFlags.CanSuspend;
                }
                if (e.CanResume)
                {
                    flags |= Progress.ControlFlags.CanResume;
                }
                CurrentProgress.SetControlFlags(flags);
            }
            CurrentProgress.SetTaskProgress(e.TaskProgress);
            // The patched object then takes the same path as polled progress.
            UpdateProgress(CurrentProgress);
        }

        /// <summary>
        /// Only traces the notification; it changes no view state.
        /// </summary>
        private static void OnNotification(object sender, Notification notification)
        {
            if (notification.Code == NotificationCode.MeasurementFinished)
            {
                ViewModelBase.Tracer.TraceInformation("WaitForTask: received measurement finished.");
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread; the call is asynchronous, and its result reaches
        /// UpdateProgress.
        /// </summary>
        private void OnTimer(object state)
        {
            getCurrentProgress.Call();
        }
    }
}
