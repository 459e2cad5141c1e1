/*
 * Immutable set of options for a station plot: size, zoom and whether stations, sideshots and
 * their labels are shown.
 */
using System.Windows;
using Alrinor.Scanning.View.Infrastructure;
using Measurement;

namespace Alrinor.Scanning.View.Infrastructure
{
    public struct StationPlotOptions
    {
        /// <summary>
        /// Calling this() first clears all backing fields, which a struct constructor needs before
        /// it can use the auto-property setters. A default StationPlotOptions() does not run this
        /// constructor, so it has zoom 0 and all flags false.
        /// </summary>
        public StationPlotOptions(Size size, double zoomFactor = 1.0, bool showStations = true, bool showSideshots = true, bool showStationLabels = true, bool showSideshotLabels = true)
            : this()
        {
            ShowStationLabels = showStationLabels;
            ShowSideshotsLabels = showSideshotLabels;
            ShowSideshots = showSideshots;
            ShowStations = showStations;
            ZoomFactor = zoomFactor;
            Size = size;
        }

        public System.Windows.Size Size { get; private set; }

        public double ZoomFactor { get; private set; }

        public bool ShowStations { get; private set; }

        public bool ShowSideshots { get; private set; }

        public bool ShowStationLabels { get; private set; }

        public bool ShowSideshotsLabels { get; private set; }
    }
}
