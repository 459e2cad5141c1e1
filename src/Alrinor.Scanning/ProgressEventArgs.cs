/*
 * A snapshot that Progress builds when it changes, so handlers see the values as they were at that
 * moment. The setters are private, and the DataMember properties let DataContractSerializer carry
 * the snapshot.
 */
using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning
{
    /// <summary>
    /// State of a <see cref="Progress"/> at the time it changed.
    /// </summary>
    [DataContract]
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(Guid activityId, long taskProgress, long? taskEnd, TimeSpan? estimatedTime,
            bool canCancel, bool canSuspend, bool canResume, long groupProgress, long? groupEnd)
        {
            ActivityId = activityId;
            TaskProgress = taskProgress;
            TaskEnd = taskEnd;
            EstimatedTime = estimatedTime;
            // These hold the permissions Progress computed from its ControlFlags, not the flags
            // themselves, so the raw flags cannot be recovered from a snapshot.
            CanCancel = canCancel;
            CanSuspend = canSuspend;
            CanResume = canResume;
            // A plain Progress supplies 0 and null here; only its overrides supply real group
            // values.
            GroupProgress = groupProgress;
            GroupEnd = groupEnd;
        }

        [DataMember]
        public Guid ActivityId { get; private set; }

        [DataMember]
        public long TaskProgress { get; private set; }

        [DataMember]
        public long? TaskEnd { get; private set; }

        [DataMember]
        public TimeSpan? EstimatedTime { get; private set; }

        [DataMember]
        public bool CanCancel { get; private set; }

        [DataMember]
        public bool CanSuspend { get; private set; }

        [DataMember]
        public bool CanResume { get; private set; }

        [DataMember]
        public long GroupProgress { get; private set; }

        [DataMember]
        public long? GroupEnd { get; private set; }
    }
}
