using System;
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    using Traverse = Alrinor.Scanning.Data.Traverse;

    /// <summary>
    /// Holds the stations of one traverse, read by the subclass from the scan store, calculates its closing errors and
    /// adjusts or unadjusts it.
    /// </summary>
    public abstract class TraverseCalculatorBase
    {
        protected SortedList<int, ITraverseStation> _stations;

        protected abstract Traverse Traverse { get; set; }

        /// <summary>
        /// Gets the stations by index; they are read on first use after the traverse changed.
        /// </summary>
        public SortedList<int, ITraverseStation> Stations
        {
            get
            {
                if (_stations == null)
                    InitializeTraverseStations();
                return _stations;
            }
        }

        protected abstract void InitializeTraverseStations();

        /// <summary>
        /// Gets whether the traverse closes on its first station: the last foresight is the first station point.
        /// </summary>
        protected bool IsClosedLoopTraverse()
        {
            var first = Stations.Values.FirstOrDefault();
            var last = Stations.Values.LastOrDefault();
            return first != null && last != first && last.Foresight != null && last.Foresight.Name == first.StationPoint.Name;
        }

        /// <summary>
        /// Sets the traverse's horizontal length, its closing error (measured less known coordinate of the
        /// closing point: the first station of a closed loop, else a last station on a control point) and its
        /// azimuth misclosure: the angle at the station the closing point was measured from, between the measured
        /// and the known closing point (radians, positive clockwise).
        /// </summary>
        public void CalculateTraverseResults()
        {
            var stations = Stations.Values;
            Traverse.Distance = stations.Where(e => e.Foresight != null)
                .Sum(e => (e.Foresight.UnadjustedCoordinate - e.StationPoint.UnadjustedCoordinate).HorizontalDistance);

            var last = stations.LastOrDefault();
            if (last == null)
                return;
            Coordinate measured, known;
            ITraverseStation from;
            if (IsClosedLoopTraverse())
            {
                measured = last.Foresight.UnadjustedCoordinate;
                known = stations.First().StationPoint.CurrentCoordinate;
                from = last;
            }
            else if (last.IsTraverseControlPoint)
            {
                measured = last.StationPoint.UnadjustedCoordinate;
                known = last.StationPoint.CurrentCoordinate;
                from = stations.Count > 1 ? stations[stations.Count - 2] : null;
            }
            else
            {
                return;
            }

            Traverse.ClosingError = measured - known;
            Traverse.DeltaAz = 0.0;
            if (from != null)
            {
                var origin = from.StationPoint.UnadjustedCoordinate;
                double deltaAz = (measured - origin).Direction.Az - (known - origin).Direction.Az;
                Traverse.DeltaAz = Math.Atan2(Math.Sin(deltaAz), Math.Cos(deltaAz));
            }
        }

        protected abstract void StoreTraverseStations();

        /// <summary>
        /// Adjusts the traverse by the compass rule: each station point, the sideshots measured from it and each
        /// foresight move by minus the closing error times the share of the traverse length up to them, so that
        /// the closing point comes to its known coordinate. Control points keep their known coordinates.
        /// </summary>
        public virtual void Adjust()
        {
            var stations = Stations.Values;
            Vector closingError = Traverse.ClosingError ?? Vector.FromXYZ(0, 0, 0);
            double total = Traverse.Distance;
            double done = 0.0;
            foreach (var station in stations)
            {
                AdjustPoint(station.StationPoint, closingError, total > 0 ? done / total : 0.0);
                foreach (Point sideshot in station.Sideshots)
                    AdjustPoint(sideshot, closingError, total > 0 ? done / total : 0.0);
                if (station.Foresight != null)
                {
                    done += (station.Foresight.UnadjustedCoordinate - station.StationPoint.UnadjustedCoordinate).HorizontalDistance;
                    AdjustPoint(station.Foresight, closingError, total > 0 ? done / total : 0.0);
                }
            }

            Traverse.AdjustedDistance = stations.Where(e => e.Foresight != null)
                .Sum(e => (e.Foresight.CurrentCoordinate - e.StationPoint.CurrentCoordinate).HorizontalDistance);
            Traverse.State = TraverseState.Adjusted;
        }

        /// <summary>
        /// Gives the traverse points their measured coordinates back.
        /// </summary>
        public virtual void Unadjust()
        {
            foreach (var station in Stations.Values)
            {
                station.StationPoint.SetAdjustedCoordinate(null);
                foreach (Point sideshot in station.Sideshots)
                    sideshot.SetAdjustedCoordinate(null);
                if (station.Foresight != null)
                    station.Foresight.SetAdjustedCoordinate(null);
            }

            Traverse.State = TraverseState.Closed;
        }

        private static void AdjustPoint(Point point, Vector closingError, double share)
        {
            if (point == null || point.IsControlPoint || point.LastMeasuredCoordinates == null)
                return;
            var measured = point.LastMeasuredCoordinates;
            point.SetAdjustedCoordinate(Coordinate.FromXYZ(CoordinateType.Traverse,
                measured.X - share * closingError.X, measured.Y - share * closingError.Y, measured.Z - share * closingError.Z, null));
        }
    }
}
