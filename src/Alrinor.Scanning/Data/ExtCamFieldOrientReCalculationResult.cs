/*
 * Result of refining the external camera orientation, with the same base identifiers as the first
 * calculation's result. Unlike that result, it stores its matches as a List of plain
 * ExtCameraOrientFitMatch without thumbnails, next to the refined VCamera; both are set after
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The refined field orientation of the external camera.
    /// </summary>
    [DataContract]
    public class ExtCamFieldOrientReCalculationResult : Result
    {
        public ExtCamFieldOrientReCalculationResult(Guid id, Guid executionId, Guid projectId, Guid setupId, Guid activityId, DateTime begin, string name = null)
            : base(id, executionId, projectId, setupId, activityId, begin, name)
        {
        }

        [DataMember]
        public List<ExtCameraOrientFitMatch> Matches { get; set; }

        [DataMember]
        public VCamera Orientation { get; set; }
    }
}
