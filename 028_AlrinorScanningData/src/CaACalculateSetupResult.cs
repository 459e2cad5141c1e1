using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The result of a setup calculation of the check and adjust procedure.
    /// </summary>
    [DataContract]
    public class CaACalculateSetupResult : CalculateSetupResult
    {
        public CaACalculateSetupResult(Guid id, Guid executionId, Guid projectId, Guid setupId, Guid activityId, DateTime begin, string name = null)
            : base(id, executionId, projectId, setupId, activityId, begin, name)
        {
        }
    }
}
