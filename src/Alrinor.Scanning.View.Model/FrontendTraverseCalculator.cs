/*
 * Presents one survey traverse to the view layer. A single shared calculator holds the current
 * traverse and the scan store, and reports closure figures that depend on the traverse state.
 * Adjust and Unadjust run the base step and then write station points, sideshots and the last
 * foresight back to the store. Height edits go to the store first, and only a reported change
 * reloads the traverse and rebuilds the stations.
 */
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View.Model
{
    using Traverse = Alrinor.Scanning.Data.Traverse;
    public class FrontendTraverseCalculator : TraverseCalculatorBase
    {
        /// <summary>
        /// Shared instance; GetInstance creates it once and afterwards only swaps the traverse, so
        /// the scan store passed on later calls is ignored.
        /// </summary>
        static private FrontendTraverseCalculator _instance = null;

        public static FrontendTraverseCalculator GetInstance(IScanStore scanStore, Traverse traverse)
        {
            if (_instance == null)
                _instance = new FrontendTraverseCalculator(scanStore, traverse);
            else _instance.Traverse = traverse;
            return _instance;
        }

        private Traverse _traverse;
        /// <summary>
        /// The cached station list is discarded unless the incoming traverse has the same id as a
        /// current traverse that is not open, so a closed or adjusted traverse handed in again
        /// keeps its stations.
        /// </summary>
        protected override Traverse Traverse
        {
            get { return _traverse; }
            set
            {
                if (_traverse == null || _traverse.State == TraverseState.Open || _traverse.Id != value.Id) _stations = null;
                _traverse = value;
            }
        }

        private IScanStore _scanStore;
        private IScanStore ScanStore
        {
            get { return _scanStore; }
            set { _scanStore = value; }
        }

        private FrontendTraverseCalculator(IScanStore scanStore, Traverse traverse)
        {
            _traverse = traverse;
            ScanStore = scanStore;
        }

        /// <summary>
        /// Shift applied at the end of the route, as current minus unadjusted coordinate. It uses
        /// the last station's own point when that point is a control point and the route is not a
        /// closed loop, and its foresight otherwise.
        /// </summary>
        private Vector AdjustedError
        {
            get {
                var lastStation = Stations[Traverse.NoOfStations - 1];
                if (lastStation.IsTraverseControlPoint && !IsClosedLoopTraverse())
                    return lastStation.StationPoint.CurrentCoordinate - lastStation.StationPoint.UnadjustedCoordinate;
                else return lastStation.Foresight.CurrentCoordinate - lastStation.Foresight.UnadjustedCoordinate;
            }
        }
        
        public double DeltaNorthing
        {
            get
            {
                // Adjusted gives the adjustment shift, Closed gives the stored closing error, and
                // any other state gives NaN; easting and height follow the same rule.
                switch (Traverse.State)
                {
                    case TraverseState.Adjusted:
                        return AdjustedError.Northing;
                    case TraverseState.Closed:
                        return Traverse.ClosingError.Northing;
                    default:
                        return double.NaN;
                }
            }
        }

        public double DeltaEasting
        {
            get
            {
                switch (Traverse.State)
                {
                    case TraverseState.Adjusted:
                        return AdjustedError.Easting;
                    case TraverseState.Closed:
                        return Traverse.ClosingError.Easting;
                    default:
                        return double.NaN;
                }
            }
        }

        public double DeltaHeight
        {
            get
            {
                switch (Traverse.State)
                {
                    case TraverseState.Adjusted:
                        return AdjustedError.Height;
                    case TraverseState.Closed:
                        return Traverse.ClosingError.Height;
                    default:
                        return double.NaN;
                }
            }
        }

        public double Distance
        {
            get
            {
                if (Traverse.State == TraverseState.Adjusted)
                    return Traverse.AdjustedDistance;
                else return Traverse.Distance;
            }
        }

        public double DeltaAzimuth
        {
            get
            {
                // Only an aborted traverse yields NaN; every other state reports the stored
                // azimuth difference.
                if (Traverse.State != TraverseState.Aborted)
                    return Traverse.DeltaAz;
                else return double.NaN;
            }
        }

        /// <summary>
        /// Runs lazily: the stations and the traverse state are read when the sequence is
        /// enumerated, not when this method is called.
        /// </summary>
        public IEnumerable<StationItem> GetTraverseItems()
        {
            for (int i = 0; i < Stations.Count; ++i)
            {
                var station = Stations[i];
                yield return station.ToStationItem(Traverse.State);
            }
        }
        
        public override void Adjust()
        {
            base.Adjust();
            StoreTraverseStations();
        }

        public override void Unadjust()
        {
            base.Unadjust();
            StoreTraverseStations();
        }

        protected override void StoreTraverseStations()
        {
            for (int i = 0; i < Stations.Count; ++i)
            {
                var traverseStation = Stations[i];
                this.ScanStore.Update(traverseStation.StationPoint);
                // Only the last station's foresight is written, and only when it exists.
                if (traverseStation.IsLastStation && traverseStation.Foresight != null)
                {
                    this.ScanStore.Update(traverseStation.Foresight);
                }
                foreach (Point sideshot in traverseStation.Sideshots)
                    this.ScanStore.Update(sideshot);
                this.ScanStore.Update(Traverse);
            }
        }


        public void PropagateInstrumentHeightChange(double newValue, int stationIndex)
        {
            // The store is addressed by the setup id of the station at stationIndex, not by the
            // index itself.
            var stationId = Stations[stationIndex].Setup.Id;
            if (ScanStore.ChangeTraverseInstrumentHeight(_traverse.ProjectId, stationId, newValue))
            {
                // First throws if the project no longer holds a traverse with this id; setting
                // through the property may drop the stations, which the next line rebuilds.
                Traverse = ScanStore.GetProject(_traverse.ProjectId).Traverses.First(e => e.Id == _traverse.Id);
                InitializeTraverseStations();
            }
        }

        public void PropagateTargetHeightChange(double value, int stationIndex, int? backsightIndex = null)
        {
            // With backsightIndex set, the height belongs to that backsight's scan; without it, it
            // belongs to the station's foresight scan.
            var targetId = backsightIndex.HasValue ? Stations[stationIndex].BacksightResults[backsightIndex.Value].Scan.Id : Stations[stationIndex].ForesightScan.Id;
            if (ScanStore.ChangeTraverseTargetHeight(_traverse.ProjectId, targetId, value))
            {
                Traverse = ScanStore.GetProject(_traverse.ProjectId).Traverses.First(e => e.Id == _traverse.Id);
                InitializeTraverseStations();
            }
        }

        protected override void InitializeTraverseStations()
        {
            var traverseStations = ScanStore.GetTraverseStations(Traverse);
            _stations = new SortedList<int, ITraverseStation>();
            // SortedList.Add throws on a second station with the same StationIndex, and the list
            // keeps stations ordered by that index.
            foreach (var traverseStation in traverseStations)
                _stations.Add(traverseStation.StationIndex, traverseStation);
        }
    }
}
