/*
 * Describes an activity that measures the distance in one direction, with its face, environmental
 * correction, range scan mode and number of samples. All values are fixed at construction and
 * serialized as data contract members. Accept hands the activity to a visitor, which picks the
 * overload for this type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Measures the distance in a single direction.
    /// </summary>
    [DataContract]
    public class MeasureDistance : Activity
    {
        public MeasureDistance(Direction direction, Face face, EnvironmentalCorrection environmentalCorrection, RangeScanMode rangeScanMode, int numberOfSamples)
        {
            this.Direction = direction;
            this.Face = face;
            this.EnvironmentalCorrection = environmentalCorrection;
            this.RangeScanMode = rangeScanMode;
            // The sample count is stored as given, and a zero or negative value is not rejected
            // here.
            this.NumberOfSamples = numberOfSamples;
        }

        [DataMember]
        public Direction Direction { get; private set; }

        [DataMember]
        public Face Face { get; private set; }

        [DataMember]
        public EnvironmentalCorrection EnvironmentalCorrection { get; private set; }

        [DataMember]
        public RangeScanMode RangeScanMode { get; private set; }

        [DataMember]
        public int NumberOfSamples { get; private set; }

        /// <summary>
        /// Calling Visit with this lets the compiler choose the visitor overload for
        /// MeasureDistance.
        /// </summary>
        public override void Accept(IActivityVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
