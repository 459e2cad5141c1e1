using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The outcome of one <see cref="Activity"/> run by the scan control.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ScanResult))]
    [KnownType(typeof(RangeScanResult))]
    [KnownType(typeof(ImageScanResult))]
    [KnownType(typeof(ImageScanExtCamResult))]
    [KnownType(typeof(TargetScanResult))]
    [KnownType(typeof(CaATargetScanResult))]
    [KnownType(typeof(MeasureDistanceResult))]
    [KnownType(typeof(AdjustWhiteBalanceResult))]
    [KnownType(typeof(CaACalculationResult))]
    [KnownType(typeof(CaATiltCalibrationResult))]
    [KnownType(typeof(CalculateSetupResult))]
    [KnownType(typeof(CaACalculateSetupResult))]
    [KnownType(typeof(ExtCamFieldOrientCalculationResult))]
    [KnownType(typeof(ExtCamFieldOrientReCalculationResult))]
    [KnownType(typeof(WarmUpResult))]
    public class Result
    {
        public Result(Guid id, Guid executionId, Guid projectId, Guid setupId, Guid activityId, DateTime begin, string name)
        {
            this.Id = id;
            this.ExecutionId = executionId;
            this.ProjectId = projectId;
            this.SetupId = setupId;
            this.ActivityId = activityId;
            this.Begin = begin;
            this.End = begin;
            this.Name = name;
            this.State = ResultState.Undefined;
        }

        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets the id of the execution of the activity group that produced this result.
        /// </summary>
        [DataMember]
        public Guid ExecutionId { get; private set; }

        [DataMember]
        public Guid ProjectId { get; set; }

        [DataMember]
        public Guid SetupId { get; set; }

        [DataMember]
        public Guid ActivityId { get; private set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public ResultState State { get; set; }

        [DataMember]
        public string Error { get; set; }

        [DataMember]
        public DateTime Begin { get; set; }

        [DataMember]
        public DateTime End { get; set; }

        /// <summary>
        /// Gets or sets the size in bytes of all data stored for the result.
        /// </summary>
        [DataMember]
        public long TotalSize { get; set; }

        /// <summary>
        /// Gets the kind of the result, the name of its class.
        /// </summary>
        public string Type => this.GetType().Name;

        public bool SuccessStatus => this.State == ResultState.Success;
    }
}
