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
    }
}
