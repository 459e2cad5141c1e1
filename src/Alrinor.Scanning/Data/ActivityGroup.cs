using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Activities run one after the other by the scan control.
    /// </summary>
    [DataContract]
    public class ActivityGroup : IEnumerable<Activity>
    {
        public ActivityGroup(string name, params Activity[] activities)
            : this(name, (IEnumerable<Activity>)activities)
        {
        }

        public ActivityGroup(string name, IEnumerable<Activity> activities)
            : this(name, activities.Select(a => new ActivityGroupMember(a)))
        {
        }

        public ActivityGroup(string name, IEnumerable<ActivityGroupMember> members)
        {
            this.Id = Guid.NewGuid();
            this.Name = name;
            this.Members = members.ToList();
        }

        [DataMember]
        public Guid Id { get; private set; }

        [DataMember]
        public string Name { get; private set; }

        [DataMember]
        public List<ActivityGroupMember> Members { get; private set; }

        /// <summary>
        /// Gets or sets the id of the last execution of this group; a run with it redoes that execution.
        /// </summary>
        [DataMember]
        public Guid LastExecutionContextId { get; set; }

        public IEnumerable<Activity> Activities => this.Members.Select(m => m.Activity);

        public void Add(Activity activity)
        {
            this.Members.Add(new ActivityGroupMember(activity));
        }

        public void Remove(Activity activity)
        {
            this.Members.RemoveAll(m => m.Activity == activity);
        }

        /// <summary>
        /// Forgets the last execution, so the next run starts afresh.
        /// </summary>
        public void Reset()
        {
            this.LastExecutionContextId = Guid.Empty;
        }

        public IEnumerator<Activity> GetEnumerator()
        {
            return this.Activities.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
