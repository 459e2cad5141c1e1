/*
 * Holds the serializable outcome of the check and adjust tilt calibration: the calibrated
 * parameters keyed by parameter type, each with its value and standard deviation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The result of the check and adjust tilt calibration.
    /// </summary>
    [DataContract]
    public class CaATiltCalibrationResult : Result
    {
        public CaATiltCalibrationResult(Guid id, Guid executionId, Guid projectId, Guid setupId, Guid activityId, DateTime begin, string name = null)
            : base(id, executionId, projectId, setupId, activityId, begin, name)
        {
        }

        /// <summary>
        /// For a result not yet tied to an execution, project or setup: those ids are Guid.Empty
        /// and a new result id is made.
        /// </summary>
        public CaATiltCalibrationResult(Guid activityId, DateTime begin)
            : this(Guid.NewGuid(), Guid.Empty, Guid.Empty, Guid.Empty, activityId, begin)
        {
        }

        [DataMember]
        public Dictionary<CaAKinematicParameter.ParameterType, CaAKinematicParameterWithQuality> CalibratedTiltParameters { get; set; }
    }
}
