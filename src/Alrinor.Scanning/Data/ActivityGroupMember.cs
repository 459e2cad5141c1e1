using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// An activity in an <see cref="ActivityGroup"/> with its execution flags.
    /// </summary>
    [DataContract]
    public class ActivityGroupMember
    {
        public ActivityGroupMember(Activity activity)
        {
            this.Activity = activity;
            this.Active = true;
            this.AbortGroupOnError = true;
            this.Used = true;
        }

        [DataMember]
        public Activity Activity { get; private set; }

        public string Name => this.Activity?.Name;

        /// <summary>
        /// Gets or sets whether the activity is run again when its group is redone.
        /// </summary>
        [DataMember]
        public bool Redo { get; set; }

        [DataMember]
        public int RetriesOnError { get; set; }

        /// <summary>
        /// Gets or sets whether the activity takes part in the next run.
        /// </summary>
        [DataMember]
        public bool Active { get; set; } = true;

        /// <summary>
        /// Gets or sets whether a failure of the activity ends the run of its group.
        /// </summary>
        [DataMember]
        public bool AbortGroupOnError { get; set; }

        /// <summary>
        /// Gets or sets whether the outcome of the activity is used; false marks it as bad.
        /// </summary>
        [DataMember]
        public bool Used { get; set; }

        /// <summary>
        /// Gets the check and adjust target scan the one-face calculation of this member now rests on.
        /// </summary>
        public CaATargetScan OneFaceCurrentCalculationActivity => this.Activity as CaATargetScan;

        /// <summary>
        /// Gets the check and adjust target scan the one-face calculation of this member first rested on.
        /// </summary>
        public CaATargetScan OneFaceFirstCalculationActivity => this.Activity as CaATargetScan;
    }
}
