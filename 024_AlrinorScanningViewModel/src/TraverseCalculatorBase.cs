using System.Collections.Generic;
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
