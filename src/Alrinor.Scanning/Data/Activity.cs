using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A single task of an <see cref="ActivityGroup"/>, run by the scan control.
    /// </summary>
    [DataContract]
    [KnownType(typeof(RangeScan))]
    [KnownType(typeof(ImageScan))]
    [KnownType(typeof(ImageScanExtCam))]
    [KnownType(typeof(TargetScan))]
    [KnownType(typeof(CaATargetScan))]
    [KnownType(typeof(MeasureDistance))]
    [KnownType(typeof(AdjustWhiteBalance))]
    [KnownType(typeof(CaATiltCalibration))]
    [KnownType(typeof(CaACalculation))]
    [KnownType(typeof(CalculateSetup))]
    [KnownType(typeof(ExtCamFieldOrientCalculation))]
    [KnownType(typeof(ExtCamFieldOrientReCalculation))]
    [KnownType(typeof(WarmUpActivity))]
    [KnownType(typeof(RawScan))]
    public abstract class Activity
    {
        /// <summary>
        /// Stands for a Helmert measurement in a check and adjust batch, which the view models count and look for
        /// among a batch's activities. No activity is one: the scan control runs no such kind, so the count stays 0.
        /// </summary>
        public static readonly Activity HelmertMeasurement = null;

        protected Activity() : this(Guid.NewGuid())
        {
        }

        protected Activity(Guid id)
        {
            this.Id = id;
        }

        [DataMember]
        public Guid Id { get; private set; }

        [DataMember]
        public string Name { get; set; }

        public abstract void Accept(IActivityVisitor visitor);
    }
}
