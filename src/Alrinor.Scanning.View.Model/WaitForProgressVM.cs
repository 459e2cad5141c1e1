/*
 * Turns polled Progress objects into bindable values for a waiting screen: count, end,
 * whole-number percentage, info text and estimated time left, plus a parallel set for a sub-task.
 * Setters raise a change notification only when the value actually changes. WaitForProgressVM<T>
 * polls only through UpdateView, and only once a derived class has set GetProgress.
 * WaitForFormatViewModel polls the store for its token every 500 ms with a timer and hands each
 * result to OnGetProgress. It pops its panel when the task finishes and refuses any earlier pop.
 */
using System;
using System.Threading;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Alrinor.Scanning.View.Model
{
    public class WaitForProgressVM<T> : ViewModelBase where T: Progress
    {
        #region Construction and Destruction

        /// <summary>Constructor.</summary>
        [SuppressMessage("Microsoft.Usage", "CA2209:LiberalPermissions")]
        [SuppressMessage("Microsoft.Security", "CA2123:LiberalFunctions")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public WaitForProgressVM(
            IViewContext context,
            string title = null)
            : base(context)
        {
            this.Title = title;
            // Recorded so OnGetProgress can extrapolate remaining time from elapsed time when a
            // Progress carries no estimate.
            this.startTime = DateTime.Now;

        }

        #endregion // Construction and Destruction

        #region Methods

        public virtual void OnGetProgress(Progress progress)
        {
            // Assigned before the null check, so a null or non-T progress clears CurrentProgress
            // while the other values keep their last state.
            this.CurrentProgress = progress as T;
            if (progress == null)
            {
                return;
            }

            // A missing TaskEnd falls back to 100, so TaskProgress is then read as a percentage.
            // RelativeProgress has no setter, which is why it is notified explicitly after End and
            // Value change.
            this.End = progress.TaskEnd.HasValue ? progress.TaskEnd.Value : 100;
            this.Value = progress.TaskProgress;
            this.Info = progress.Info;
            OnPropertyChanged("RelativeProgress");

            if (progress.TaskEnd != null)
            {
                TaskProgress = string.Format("{0} / {1}", progress.TaskProgress, progress.TaskEnd.Value);
            }
            else
            {
                TaskProgress = null;
            }

            try
            {
                // With an estimate for the whole task, the remaining share is taken. For example,
                // EstimatedTime 60 s, End 100 and TaskProgress 25 give 60 * 75 / 100 = 45 s. Max
                // clamps progress past End to zero time left.
                if (progress.EstimatedTime != null && this.End != 0)
                {
                    double s = progress.EstimatedTime.Value.TotalSeconds;
                    double s_inc_in_seconds = s * System.Math.Max(0, this.End - progress.TaskProgress) / this.End;
                    this.EstimatedTimeLeft = TimeSpan.FromSeconds(s_inc_in_seconds);
                }
                else if (this.startTime != null && progress.EstimatedTime == null && this.RelativeProgress != 0)
                {
                    double timetoGo = (100 - this.RelativeProgress) * (DateTime.Now - this.startTime).Value.TotalSeconds / this.RelativeProgress;
                    EstimatedTimeLeft = TimeSpan.FromSeconds(timetoGo);
                }
                else
                {
                    EstimatedTimeLeft = null;
                }
            }
            catch
            {
                // TimeSpan.FromSeconds throws for values that are out of range or not a number.
                // Any such failure just leaves no estimate instead of aborting the update.
                EstimatedTimeLeft = null;
            }
        }

        #region Edit Sub-Progress Children

        /// <summary>
        /// Follows OnGetProgress for a nested task, with the same fallback of 100 for a missing
        /// TaskEnd. It leaves subTaskProgress, CurrentProgress and the time estimate untouched.
        /// </summary>
        public void OnGetSubProgress(Progress subProgress)
        {
            if (subProgress == null)
            {
                return;
            }

            this.subEnd = subProgress.TaskEnd.HasValue ? subProgress.TaskEnd.Value : 100;
            this.subValue = subProgress.TaskProgress;
            this.subInfo = subProgress.Info;
            OnPropertyChanged("RelativeSubProgress");
        }
        #endregion // Edit Sub-Progress Children

        public string Info
        {
            get
            {
                return this.info;
            }
            set
            {
                if (this.info == value)
                {
                    return;
                }
                this.info = value;
                OnPropertyChanged("Info");
            }
        }

        public long End
        {
            get
            {
                return this.end;
            }
            set
            {
                if (this.end == value)
                {
                    return;
                }
                this.end = value;
                OnPropertyChanged("End");
            }
        }

        public long Value
        {
            get
            {
                return this.value;
            }
            set
            {
                if (this.value == value)
                {
                    return;
                }
                this.value = value;
                OnPropertyChanged("Value");
            }
        }

        public string TaskProgress
        {
            get
            {
                return this.taskProgress;
            }
            set
            {
                if (this.taskProgress == value)
                {
                    return;
                }
                this.taskProgress = value;
                OnPropertyChanged("TaskProgress");
            }
        }

        public TimeSpan? EstimatedTimeLeft
        {
            get
            {
                return this.estimatedTimeLeft;
            }
            set
            {
                if (this.estimatedTimeLeft == value)
                {
                    return;
                }
                this.estimatedTimeLeft = value;
                OnPropertyChanged("EstimatedTimeLeft");
            }
        }

        /// <summary>
        /// Integer percentage, truncated. For example, Value 30 of End 120 gives 3000 / 120 = 25.
        /// End 0 yields 0 instead of dividing by zero.
        /// </summary>
        public int RelativeProgress
        {
            get
            {
                if (this.End == 0)
                {
                    return 0;
                }
                return (int)((100 * this.Value) / this.End);
            }
        }

        #region Edit Sub Progress

        public string subInfo
        {
            get
            {
                return this.subInfoString;
            }
            set
            {
                if (this.subInfoString == value)
                {
                    return;
                }
                this.subInfoString = value;
                OnPropertyChanged("subInfo");
            }
        }

        public long subEnd
        {
            get
            {
                return this.subEndVal;
            }
            set
            {
                if (this.subEndVal == value)
                {
                    return;
                }
                this.subEndVal = value;
                OnPropertyChanged("subEnd");
            }
        }

        public long subValue
        {
            get
            {
                return this.subValueVal;
            }
            set
            {
                if (this.subValueVal == value)
                {
                    return;
                }
                this.subValueVal = value;
                OnPropertyChanged("subValue");
            }
        }

        public string subTaskProgress
        {
            get
            {
                return this.SubTaskProgress;
            }
            set
            {
                if (this.SubTaskProgress == value)
                {
                    return;
                }
                this.SubTaskProgress = value;
                OnPropertyChanged("subTaskProgress");
            }
        }

        /// <summary>
        /// The same truncating percentage for the sub-task. For example, subValue 1 of subEnd 3
        /// gives 100 / 3 = 33.
        /// </summary>
        public int RelativeSubProgress
        {
            get
            {
                if (this.subEnd == 0)
                {
                    return 0;
                }
                return (int)((100 * this.subValue) / this.subEnd);
            }
        }
        #endregion // Edit Sub Progress

        #endregion // Methods
        #region From ViewModelBase
        /// <summary>Updates the view outside of command specific code.</summary>
        public override void UpdateView()
        {
            // Wait for progress.
            if (this.GetProgress != null)
            {
                this.GetProgress.Call();
            }
        }

        /// <summary>
        /// Does nothing by default, and OnCanCancel returns false, so cancelling stays off unless a
        /// derived class overrides both.
        /// </summary>
        public virtual void OnCancel()
        {
            // Empty virtual
        }

        public virtual bool OnCanCancel()
        {
            return false;
        }
        #endregion // From ViewModelBase

        #region Private members

        /// <summary>
        /// Optional poller used by UpdateView. While it is null, UpdateView does nothing.
        /// </summary>
        protected AsyncFunc<Progress> GetProgress
        {
            get
            {
                return this.getProgress;
            }
            set
            {
                this.getProgress = value;
            }
        }

        private AsyncFunc<Progress> getProgress;
        private DateTime? startTime;
        private string info;
        private long end;
        private T currentProgress = null;
        private long value;
        private string taskProgress;
        private TimeSpan? estimatedTimeLeft;
        private string subInfoString;
        private long subEndVal;
        private long subValueVal;
        private string SubTaskProgress;

        public T CurrentProgress
        {
            get
            {
                return this.currentProgress;
            }
            private set { this.currentProgress = value; }
        }
        #endregion // Private members
    }

    public class WaitForFormatViewModel : WaitForProgressVM<Progress>
    {
        public WaitForFormatViewModel(IViewContext context, Guid progressToken)
            : base(context)
        {
            this.StatusText = StringTable.Translate("Formatting, please wait!@StatusBar");
            this.deInitiated = false;
           
           
            // Pairs the store query for this token with OnGetProgress as the method that receives
            // each returned Progress.
            AsyncFunc<Progress> getProgress=new AsyncFunc<Progress>(() => this.ScanStore.GetProgress(progressToken), OnGetProgress);

            getProgress.Policy = PendingCallPolicy.OnePendingCallWithOverwrite;

            // Assigned before the timer is created, because a zero due time runs the callback at
            // once and the callback reads this field.
            this.getProgress=getProgress;
            // Timer callbacks run on thread-pool threads every 500 ms, whether or not the previous
            // poll has finished.
            this.getProgressTimer = new Timer(_ => this.getProgress.Call(), null, TimeSpan.Zero, TimeSpan.FromMilliseconds(500.0));
        }

        public override void OnGetProgress(Progress progress)
        {
            // Once the task has finished, results from polls still in flight are ignored, so the
            // panel is popped only once.
            if (this.deInitiated)
            {
                return;
            }
            base.OnGetProgress(progress);
            // Finished means no progress came back at all, or a known TaskEnd was reached or
            // passed. deInitiated is set before Pop because OnPopPanel refuses the pop while it is
            // false.
            if (progress == null || (progress.TaskEnd != null && progress.TaskProgress >= progress.TaskEnd.Value))
            {
                this.deInitiated = true;
                this.PanelStack.Pop();
            }
        }


        public override void OnPopPanel(ref bool refusePopping)
        {
            // Blocks leaving the panel until OnGetProgress has seen the task finish.
            if (!this.deInitiated)
            {
                refusePopping = true;
                return;
            }
            base.OnPopPanel(ref refusePopping);
            if (refusePopping)
            {
                return;
            }
            // Polling stops only after the base class has accepted the pop. If the base class
            // refused, the timer keeps running.
            this.getProgressTimer.Dispose();
            this.getProgressTimer = null;
            this.StatusText = null;
       
            
        }

        private Timer getProgressTimer;
        private readonly AsyncFunc<Progress> getProgress;
        private bool deInitiated;
    }
}
