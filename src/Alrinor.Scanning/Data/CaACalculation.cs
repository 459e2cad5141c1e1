/*
 * Describes the check and adjust calculation step as a serializable activity. It carries the
 * measured target results grouped into nested lists, the second station's setup result and two
 * success flags, and hands itself to a visitor so that the visitor's overload for this type runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Calculates the check and adjust parameters from the measured targets.
    /// </summary>
    [DataContract]
    public class CaACalculation : Activity
    {
        [DataMember]
        public IList<IList<CaATargetScanResult>> Targets { get; set; }

        [DataMember]
        public CalculateSetupResult StationTwoSetup { get; set; }

        [DataMember]
        public bool IntermediateCheckSucceeded { get; set; }

        [DataMember]
        public bool OverallCheckSucceeded { get; set; }

        public override void Accept(IActivityVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
