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

        /// <summary>
        /// Gets or sets the mean direction of the valid measurements, in the frame of the project.
        /// </summary>
        [DataMember]
        public Direction Direction { get; set; }

        /// <summary>
        /// Works out <see cref="Direction"/> and <see cref="Distance"/> from the measured vectors, leaving out the
        /// misses (no length, or pointing back as a negative distance does), and returns the number of valid measurements.
        /// </summary>
        public int CalculateDirection(Vector[] vectors)
        {
            Vector sum = vectors.Aggregate(Vector.FromXYZ(0.0, 0.0, 0.0), (a, v) => a + v);
            Vector[] valid = vectors.Where(v => v.Distance > 0.0 && v.X * sum.X + v.Y * sum.Y + v.Z * sum.Z > 0.0).ToArray();
            if (valid.Length == 0)
            {
                return 0;
            }

            Vector mean = valid.Aggregate(Vector.FromXYZ(0.0, 0.0, 0.0), (a, v) => a + v);
            this.Direction = mean.Direction;
            this.Distance = valid.Average(v => v.Distance);
            return valid.Length;
        }
    }
}
