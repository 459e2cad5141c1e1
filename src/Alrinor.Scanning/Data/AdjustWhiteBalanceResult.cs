/*
 * Result of a white balance adjustment that adds nothing to its base class: the constructor passes
 * every identifier, the start time and the optional name, which is null by default, straight to
 * Result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The result of a white balance adjustment.
    /// </summary>
    [DataContract]
    public class AdjustWhiteBalanceResult : Result
    {
        public AdjustWhiteBalanceResult(Guid id, Guid executionId, Guid projectId, Guid setupId, Guid activityId, DateTime begin, string name = null)
            : base(id, executionId, projectId, setupId, activityId, begin, name)
        {
        }
    }
}
