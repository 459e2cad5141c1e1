using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The result of a warm up.
    /// </summary>
    [DataContract]
    public class WarmUpResult : Result
    {
        public WarmUpResult(Guid id, Guid executionId, Guid projectId, Guid setupId, Guid activityId, DateTime begin, string name = null)
            : base(id, executionId, projectId, setupId, activityId, begin, name)
        {
        }

        /// <summary>
        /// Gets or sets the maximal elevation speed reached, in Hz.
        /// </summary>
        [DataMember]
        public double MaxElSpeed { get; set; }
    }
}
