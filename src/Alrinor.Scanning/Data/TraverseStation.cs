/*
 * Holds one station of a traverse: the constructor copies the backsight results, backsight points
 * and sideshots into lists of its own, so later changes to the passed sequences do not reach it,
 * while the setup, points and foresight scan are kept as the given references. Backsight points
 * and results sit in separate lists with nothing tying them together.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// One station of a traverse as the scan store assembles it from the setup on the station, its setup
    /// calculation and the target scans measured from it.
    /// </summary>
    [DataContract]
    public class TraverseStation : ITraverseStation
    {
        [DataMember]
        private List<Point> backsights = new List<Point>();

        [DataMember]
        private List<Backsight> backsightResults = new List<Backsight>();

        [DataMember]
        private List<Point> sideshots = new List<Point>();

        /// <summary>
        /// AddRange throws ArgumentNullException on a null sequence, so callers pass empty ones
        /// when a station has no backsights or sideshots.
        /// </summary>
        public TraverseStation(int stationIndex, bool isLastStation, bool isTraverseControlPoint, Setup setup, Point stationPoint,
            IEnumerable<Backsight> backsightResults, IEnumerable<Point> backsights, TargetScanResult foresightScan, Point foresight,
            IEnumerable<Point> sideshots)
        {
            this.StationIndex = stationIndex;
            this.IsLastStation = isLastStation;
            this.IsTraverseControlPoint = isTraverseControlPoint;
            this.Setup = setup;
            this.StationPoint = stationPoint;
            this.backsightResults.AddRange(backsightResults);
            this.backsights.AddRange(backsights);
            this.ForesightScan = foresightScan;
            this.Foresight = foresight;
            this.sideshots.AddRange(sideshots);
        }

        [DataMember]
        public int StationIndex { get; private set; }

        [DataMember]
        public bool IsLastStation { get; private set; }

        [DataMember]
        public bool IsTraverseControlPoint { get; private set; }

        [DataMember]
        public Setup Setup { get; private set; }

        [DataMember]
        public Point StationPoint { get; private set; }

        /// <summary>
        /// Read through Setup on every call, so it throws if the station was built with a null
        /// setup.
        /// </summary>
        public double UserDefinedOrientation
        {
            get { return this.Setup.UserDefinedOrientation; }
        }

        /// <summary>
        /// Hands out the internal list itself; items added or removed through it change the
        /// station.
        /// </summary>
        public IList<Point> Backsights
        {
            get { return this.backsights; }
        }

        public IList<Backsight> BacksightResults
        {
            get { return this.backsightResults; }
        }

        /// <summary>
        /// Counts backsight results, not backsight points.
        /// </summary>
        public int NoBacksights
        {
            get { return this.backsightResults.Count; }
        }

        [DataMember]
        public Point Foresight { get; private set; }

        [DataMember]
        public TargetScanResult ForesightScan { get; private set; }

        public IEnumerable<Point> Sideshots
        {
            get { return this.sideshots; }
        }
    }
}
