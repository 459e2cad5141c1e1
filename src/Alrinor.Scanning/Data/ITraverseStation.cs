using System.Collections.Generic;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// One station of a traverse as the scan store assembles it: the setup on the station point with
    /// the backsights, the foresight and the sideshots measured from it.
    /// </summary>
    public interface ITraverseStation
    {
        /// <summary>
        /// Gets the index of the station within the traverse.
        /// </summary>
        int StationIndex { get; }

        bool IsLastStation { get; }

        /// <summary>
        /// Gets a value indicating whether the station stands on a known (control) point.
        /// </summary>
        bool IsTraverseControlPoint { get; }

        Setup Setup { get; }

        Point StationPoint { get; }

        /// <summary>
        /// Gets the orientation entered by the user for a station without backsights, in radians.
        /// </summary>
        double UserDefinedOrientation { get; }

        /// <summary>
        /// Gets the points the backsights were measured to.
        /// </summary>
        IList<Point> Backsights { get; }

        IList<Backsight> BacksightResults { get; }

        int NoBacksights { get; }

        /// <summary>
        /// Gets the point the foresight was measured to; null without foresight.
        /// </summary>
        Point Foresight { get; }

        /// <summary>
        /// Gets the target scan of the foresight; null without foresight.
        /// </summary>
        TargetScanResult ForesightScan { get; }

        IEnumerable<Point> Sideshots { get; }
    }
}
