using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Progress of the scan control: the task progress of <see cref="Progress"/> plus the progress of the
    /// running activity group, measured in estimated milliseconds of the activities still to run.
    /// </summary>
    [DataContract]
    public class ScanControlProgress : Progress
    {
        [DataMember]
        private Dictionary<Guid, int> estimatedActivityTimes;

        [DataMember]
        private long? groupEnd;

        /// <summary>
        /// Estimated duration in milliseconds of each activity of the group not finished yet, by activity id.
        /// </summary>
        public Dictionary<Guid, int> EstimatedActivityTimes
        {
            get { return estimatedActivityTimes; }
        }

        /// <summary>
        /// Estimated duration of the whole group in milliseconds; null while no group runs.
        /// </summary>
        public override long? GroupEnd
        {
            get { return groupEnd; }
        }

        /// <summary>
        /// Estimated milliseconds of the group done so far: the finished activities and the running one's share by its task progress.
        /// </summary>
        public override long GroupProgress
        {
            get
            {
                if (!groupEnd.HasValue || estimatedActivityTimes == null)
                {
                    return 0;
                }
                int running;
                long share = TaskEnd > 0 && estimatedActivityTimes.TryGetValue(ActivityId, out running)
                    ? running * Math.Min(TaskProgress, TaskEnd.Value) / TaskEnd.Value : 0;
                return Math.Max(0, groupEnd.Value - estimatedActivityTimes.Values.Sum(t => (long)t)) + share;
            }
        }

        /// <summary>
        /// Starts the progress of a new group, or clears it when <paramref name="activityGroup"/> is null.
        /// </summary>
        public void ResetTaskGroupProgress(ActivityGroup activityGroup)
        {
            estimatedActivityTimes = activityGroup == null ? null : new Dictionary<Guid, int>();
            groupEnd = null;
        }

        public void SetEstimatedActivityTimes(Dictionary<Guid, int> estimatedTimes)
        {
            estimatedActivityTimes = estimatedTimes;
            groupEnd = estimatedTimes == null ? (long?)null : estimatedTimes.Values.Sum(t => (long)t);
        }
    }
}
