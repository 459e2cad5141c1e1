using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    using Traverse = Alrinor.Scanning.Data.Traverse;

    /// <summary>
    /// Holds the stations of one traverse, read by the subclass from the scan store, and adjusts or unadjusts them.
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
        /// Sets the traverse's horizontal length and its closing error (measured less known coordinate of the
        /// closing point: the first station of a closed loop, else a last station on a control point).
        /// </summary>
        public void CalculateTraverseResults()
        {
            var stations = Stations.Values;
            Traverse.Distance = stations.Where(e => e.Foresight != null)
                .Sum(e => (e.Foresight.UnadjustedCoordinate - e.StationPoint.UnadjustedCoordinate).HorizontalDistance);

            var last = stations.LastOrDefault();
            if (last == null)
                return;
            if (IsClosedLoopTraverse())
                Traverse.ClosingError = last.Foresight.UnadjustedCoordinate - stations.First().StationPoint.CurrentCoordinate;
            else if (last.IsTraverseControlPoint)
                Traverse.ClosingError = last.StationPoint.UnadjustedCoordinate - last.StationPoint.CurrentCoordinate;
        }

        protected abstract void StoreTraverseStations();

        public virtual void Adjust()
        {
            Traverse.State = TraverseState.Adjusted;
        }

        public virtual void Unadjust()
        {
            Traverse.State = TraverseState.Closed;
        }
    }
}
