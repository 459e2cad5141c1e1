/*
 * Activity carrying the per-target measurements for an external camera field orientation. It
 * computes nothing itself: Accept hands it to the visitor's Visit overload for this type, so the
 * given visitor decides how the list is processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Calculates the field orientation of the external camera from target and image measurements.
    /// </summary>
    [DataContract]
    public class ExtCamFieldOrientCalculation : Activity
    {
        public ExtCamFieldOrientCalculation(List<ExtCamOrientMeasurement> extCamFiledOrientMeasResults)
        {
            // The list reference is stored as given, so later changes by the caller show through
            // here.
            this.ExtCamFiledOrientMeasResults = extCamFiledOrientMeasResults;
        }

        [DataMember]
        public List<ExtCamOrientMeasurement> ExtCamFiledOrientMeasResults { get; private set; }

        public override void Accept(IActivityVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
