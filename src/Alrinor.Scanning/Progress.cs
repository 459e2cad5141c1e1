using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning
{
    /// <summary>
    /// Progress of the running task (activity): task position and end, estimated time
    /// and the control flags telling what the user may do.
    /// Every change raises <see cref="ProgressChangedEvent"/> unless <see cref="ControlFlags.NoUpdate"/> is set.
    /// </summary>
    [DataContract]
    public class Progress
    {
        /// <summary>
        /// How the running task is controlled. The modes restrict what the user may do;
        /// <see cref="CanCancel"/>, <see cref="CanSuspend"/> and <see cref="CanResume"/> state it explicitly
        /// (as mirrored from a <see cref="ProgressEventArgs"/>) and then take precedence.
        /// </summary>
        [Flags]
        public enum ControlFlags
        {
            None = 0,
            CanCancel = 0x0001,
            CanSuspend = 0x0002,
            CanResume = 0x0004,
            SuppressCancel = 0x0010,
            Exclusive = 0x0020,
            CancelActivity = 0x0040,
            NoUpdate = 0x0080,
            IgnoreProgress = 0x0100,
            RunContinuously = 0x0200,
            AutoStopAtEndOfCurrentLine = 0x0400,
            ScreenSaverSuppression = 0x0800,
        }

        private const ControlFlags Permissions = ControlFlags.CanCancel | ControlFlags.CanSuspend | ControlFlags.CanResume;

        private const ControlFlags NoSuspend = ControlFlags.SuppressCancel | ControlFlags.Exclusive | ControlFlags.CancelActivity |
                                               ControlFlags.NoUpdate | ControlFlags.IgnoreProgress | ControlFlags.RunContinuously;

        [DataMember]
        private Guid _activityId;
        [DataMember]
        private long _taskProgress;
        [DataMember]
        private long? _taskEnd;
        [DataMember]
        private TimeSpan? _estimatedTime;
        [DataMember]
        private ControlFlags _flags;
        [DataMember]
        private string _info;

        /// <summary>
        /// Raised on every change of the progress.
        /// </summary>
        public event EventHandler<ProgressEventArgs> ProgressChangedEvent;

        public Guid ActivityId
        {
            get { return _activityId; }
        }

        public long TaskProgress
        {
            get { return _taskProgress; }
        }

        public long? TaskEnd
        {
            get { return _taskEnd; }
        }

        public TimeSpan? EstimatedTime
        {
            get { return _estimatedTime; }
        }

        /// <summary>
        /// Position in the group of tasks; a plain progress has no group.
        /// </summary>
        public virtual long GroupProgress
        {
            get { return 0; }
        }

        /// <summary>
        /// End of the group of tasks; null while no group runs.
        /// </summary>
        public virtual long? GroupEnd
        {
            get { return null; }
        }

        /// <summary>
        /// Text telling what is being done.
        /// </summary>
        public string Info
        {
            get { return _info; }
            set
            {
                _info = value;
                OnProgressChanged();
            }
        }

        public bool CanCancel
        {
            get
            {
                if ((_flags & Permissions) != 0)
                {
                    return (_flags & ControlFlags.CanCancel) != 0;
                }
                return (_flags & ControlFlags.SuppressCancel) == 0;
            }
        }

        public bool CanSuspend
        {
            get
            {
                if ((_flags & Permissions) != 0)
                {
                    return (_flags & ControlFlags.CanSuspend) != 0;
                }
                return (_flags & NoSuspend) == 0;
            }
        }

        public bool CanResume
        {
            get
            {
                if ((_flags & Permissions) != 0)
                {
                    return (_flags & ControlFlags.CanResume) != 0;
                }
                return (_flags & NoSuspend) == 0;
            }
        }

        public void SetControlFlags(ControlFlags flags)
        {
            _flags = flags;
            OnProgressChanged();
        }

        /// <summary>
        /// Starts the progress of a new task: position 0 of <paramref name="taskEnd"/> (null: unknown end).
        /// </summary>
        public void ResetTaskProgress(Guid activityId, long? taskEnd = null, TimeSpan? estimatedTime = null)
        {
            _activityId = activityId;
            _taskProgress = 0;
            _taskEnd = taskEnd;
            _estimatedTime = estimatedTime;
            OnProgressChanged();
        }

        /// <summary>
        /// Restarts the progress of the current task with a new end.
        /// </summary>
        public void ResetProgress(long? taskEnd)
        {
            ResetTaskProgress(_activityId, taskEnd, _estimatedTime);
        }

        public void SetTaskProgress(long taskProgress)
        {
            _taskProgress = taskProgress;
            OnProgressChanged();
        }

        private void OnProgressChanged()
        {
            if ((_flags & ControlFlags.NoUpdate) != 0)
            {
                return;
            }
            EventHandler<ProgressEventArgs> handler = ProgressChangedEvent;
            if (handler != null)
            {
                handler(this, new ProgressEventArgs(_activityId, _taskProgress, _taskEnd, _estimatedTime,
                    CanCancel, CanSuspend, CanResume, GroupProgress, GroupEnd));
            }
        }
    }
}
