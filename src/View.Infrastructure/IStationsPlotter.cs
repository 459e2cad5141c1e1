/*
 * Plotter contract that draws a sequence of station items using the given options.
 */
using System.Collections.Generic;

namespace Alrinor.Scanning.View.Infrastructure
{
    public interface IStationsPlotter
    {
        void Draw(IEnumerable<StationItem> stations, StationPlotOptions options);

    }


}
