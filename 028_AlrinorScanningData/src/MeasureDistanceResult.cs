using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The result of a single distance measurement.
    /// </summary>
    [DataContract]
    public class MeasureDistanceResult : Result
    {
        public MeasureDistanceResult(Guid id, Guid executionId, Guid projectId, Guid setupId, Guid activityId, DateTime begin, string name = null)
            : base(id, executionId, projectId, setupId, activityId, begin, name)
        {
        }

        [DataMember]
        public EnvironmentalCorrection EnvironmentalCorrection { get; set; }

        /// <summary>
        /// Gets or sets the measured distance in meters.
        /// </summary>
        [DataMember]
        public double Distance { get; set; }
    }
}
