using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The result of a setup calculation.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CaACalculateSetupResult))]
    public class CalculateSetupResult : Result
    {
        public CalculateSetupResult(Guid id, Guid executionId, Guid projectId, Guid setupId, Guid activityId, DateTime begin, string name = null)
            : base(id, executionId, projectId, setupId, activityId, begin, name)
        {
        }

        [DataMember]
        public Setup Setup { get; set; }

        [DataMember]
        public Backsight[] Backsights { get; set; }

        public CalculateSetupResultState CalculateSetupResultState
        {
            get
            {
                switch (this.State)
                {
                    case ResultState.Undefined:
                        return CalculateSetupResultState.Initial;
                    case ResultState.Success:
                        return CalculateSetupResultState.Successful;
                    default:
                        return CalculateSetupResultState.ErrorDuringCalculation;
                }
            }
        }
    }
}
