/*
 * Holds the serializable outcome of a check and adjust calculation. It records the estimated
 * parameters keyed by type, each with a standard deviation, and two quality flags. It also keeps
 * sigma zero, the second station's setup values, the residuals, the LenIdx and CroIdx values, and
 * the target centers calculated afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Algorithm.CheckAndAdjust;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The result of the check and adjust calculation.
    /// </summary>
    [DataContract]
    public class CaACalculationResult : Result
    {
        public CaACalculationResult(Guid id, Guid executionId, Guid projectId, Guid setupId, Guid activityId, DateTime begin, string name = null)
            : base(id, executionId, projectId, setupId, activityId, begin, name)
        {
        }

        /// <summary>
        /// For a result not yet tied to an execution, project or setup: those three ids are
        /// Guid.Empty and the result gets a new id.
        /// </summary>
        public CaACalculationResult(Guid activityId, DateTime begin)
            : this(Guid.NewGuid(), Guid.Empty, Guid.Empty, Guid.Empty, activityId, begin)
        {
        }

        /// <summary>
        /// Keyed by parameter type, so each parameter appears at most once.
        /// </summary>
        [DataMember]
        public Dictionary<CaAKinematicParameter.ParameterType, CaAKinematicParameterWithQuality> CalculatedAngularParameters { get; set; }

        [DataMember]
        public bool CheckEvaluationQualityFailed { get; set; }

        [DataMember]
        public bool SignificantParameterChangeDetected { get; set; }

        [DataMember]
        public double Sigma0 { get; set; }

        [DataMember]
        public double[] CalculatedStation2Setup { get; set; }

        [DataMember]
        public double[] Residuals { get; set; }

        [DataMember]
        public double LenIdx { get; set; }

        [DataMember]
        public double CroIdx { get; set; }

        [DataMember]
        public List<CaARecalcTargetCenter> TargetCentersAfterCaA { get; set; }
    }
}
