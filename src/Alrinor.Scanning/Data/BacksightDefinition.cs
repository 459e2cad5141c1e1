using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Links a backsight target scan to the point it measures and the point's known coordinate.
    /// </summary>
    [DataContract]
    public class BacksightDefinition
    {
        [DataMember]
        public Point BacksightPoint { get; set; }

        [DataMember]
        public Coordinate OrgCoordinate { get; set; }

        [DataMember]
        public Guid TargetScanActivityId { get; set; }

        [DataMember]
        public bool UseForCalculation { get; set; }
    }
}
