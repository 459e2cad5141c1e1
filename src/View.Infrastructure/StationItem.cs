/*
 * Groups a station point with its foresight point and its sequences of backsight and sideshot
 * points.
 */
using System.Collections.Generic;

namespace Alrinor.Scanning.View.Infrastructure
{
    public struct StationItem
    {
        public PlotablePoint Station;
        public IEnumerable<PlotablePoint> Backsights;
        public PlotablePoint Foresight;
        public IEnumerable<PlotablePoint> Sideshots;
    }
}
