using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A station point with the setups (scan worlds) made on it.
    /// </summary>
    [DataContract]
    public class Station
    {
        public Station(Point stationPoint, IEnumerable<Setup> scanWorlds)
        {
            this.StationPoint = stationPoint;
            this.ScanWorlds = new List<Setup>(scanWorlds);
        }

        [DataMember]
        public Point StationPoint { get; private set; }

        [DataMember]
        public List<Setup> ScanWorlds { get; private set; }
    }
}
