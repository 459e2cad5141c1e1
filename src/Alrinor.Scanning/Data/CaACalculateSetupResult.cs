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

        /// <summary>
        /// Gets whether the two-face deviations of all backsight targets lie within the limits: false when one does not,
        /// null while one is not checked.
        /// </summary>
        public bool? IsTwoFaceDeviationInRanage
        {
            get
            {
                bool?[] checks = (this.Backsights ?? new Backsight[0])
                    .Select(b => b.Scan as CaATargetScanResult)
                    .Where(scan => scan != null)
                    .Select(scan => scan.IsTwoFaceDeviationInRanage)
                    .ToArray();
                if (checks.Any(c => c == false))
                {
                    return false;
                }

                return checks.All(c => c == true) ? true : (bool?)null;
            }
        }
    }
}
