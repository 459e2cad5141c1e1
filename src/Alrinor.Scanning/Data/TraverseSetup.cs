using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A setup taking part in a traverse: its place in the traverse and the foresight measured from it.
    /// </summary>
    [DataContract]
    public class TraverseSetup
    {
        public TraverseSetup(Guid setupId, int stationIdx)
        {
            this.SetupId = setupId;
            this.StationIdx = stationIdx;
        }

        [DataMember]
        public Guid SetupId { get; private set; }

        /// <summary>
        /// Gets the index of the station within the traverse.
        /// </summary>
        [DataMember]
        public int StationIdx { get; private set; }

        /// <summary>
        /// Gets or sets the result of the foresight target scan; Guid.Empty while none was measured.
        /// </summary>
        [DataMember]
        public Guid ForesightResultId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the foresight was measured to a point already known in a project.
        /// </summary>
        [DataMember]
        public bool ForesightSentMeasurements { get; set; }

        /// <summary>
        /// Gets or sets the coordinate of the station point as measured when the setup was added.
        /// </summary>
        [DataMember]
        public Coordinate StationCoordinate { get; set; }
    }
}
