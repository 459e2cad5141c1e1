/*
 * Converts a traverse station into a StationItem whose station, backsight, foresight and sideshot
 * points are PlotablePoint values ready for plotting. ToStationItem builds the station point
 * itself and hands each group of observed points to a private helper. Every helper reads
 * coordinates through Adjusted, so the one TraverseState passed in decides for all points whether
 * adjusted or unadjusted coordinates are plotted. The helpers also derive the boolean flags on
 * each PlotablePoint from the station's place in the traverse (StationIndex, IsLastStation) and
 * from that state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Infrastructure
{
    public static class TraverseStationExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StationItem ToStationItem(this ITraverseStation traverseStation, TraverseState traverseState)
        {
            // The station point gets its fourth PlotablePoint flag when either the station is a
            // traverse control point or its point is already an adjusted point.
            var isControl = traverseStation.IsTraverseControlPoint || traverseStation.StationPoint.IsTraverseAdjustedPoint;
            var stationPoint = new PlotablePoint(traverseStation.StationPoint.Name, (Vector)traverseStation.StationPoint.Adjusted(traverseState), true, isControl, true);

            var backsights = traverseStation.GetBacksights(traverseState);
            var foresight = traverseStation.GetForesight(traverseState);
            var sideshots = traverseStation.GetSideshots(traverseState);

            return new StationItem
                {
                    Station = stationPoint,
                    Backsights = backsights,
                    Foresight = foresight,
                    Sideshots = sideshots
                };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<PlotablePoint> GetSideshots(this ITraverseStation c, TraverseState traverseState)
        {
            var sideshots = new List<PlotablePoint>();

            foreach (var point in c.Sideshots)
            {
                var adjustedSideshot = point.Adjusted(traverseState);

                // Only sideshots on the first station (index 0) can get this flag, and only those
                // whose adjusted point is marked as used for the setup calculation; the third
                // argument is always false for sideshots.
                var isReferenced = c.StationIndex == 0 && adjustedSideshot.IsUsedForSetupCalculation;
                sideshots.Add(new PlotablePoint(point.Name, (Vector)adjustedSideshot, false, isReferenced, true));
            }

            return sideshots;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static PlotablePoint GetForesight(this ITraverseStation c, TraverseState traverseState)
        {
            // With no foresight the method returns a default-constructed PlotablePoint, never
            // null, so callers always get an object.
            var foresight = new PlotablePoint();
            if (c.Foresight != null)
            {
                var adjustedForesight = c.Foresight.Adjusted(traverseState);

                // The flag applies only to the last station of a traverse with more than one
                // station, and then only if the foresight is a control point or the state is past
                // Open; e.g. StationIndex 2, last station, state Adjusted gives true even for a
                // non-control foresight.
                var isReferenced = c.StationIndex > 0 && c.IsLastStation &&
                                   (c.Foresight.IsControlPoint || traverseState != TraverseState.Open);
                var autoCompensate = !c.IsLastStation;

                foresight = new PlotablePoint(c.Foresight.Name, (Vector)adjustedForesight, autoCompensate, isReferenced, true);
            }
            return foresight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IEnumerable<PlotablePoint> GetBacksights(this ITraverseStation c, TraverseState traverseState)
        {
            var backsights = new List<PlotablePoint>();

            // A first station with no measured backsights gets one synthetic point instead of an
            // empty list.
            if (c.StationIndex == 0 && !c.Backsights.Any())
            {
                // In new setup mode the backsight is offset from the station point based on the user input. 
                var vector = (Vector)c.StationPoint.Adjusted(traverseState) + Vector.FromAzElDist(c.UserDefinedOrientation, 0, 20);
                // The point is the station's coordinate plus
                // Vector.FromAzElDist(UserDefinedOrientation, 0, 20); it has an empty name and all
                // three flags false.
                var offsetBacksight = new PlotablePoint("", vector, false, false, false);
                backsights.Add(offsetBacksight);
            }
            else
            {
                foreach (var point in c.Backsights)
                {
                    var adjustedBacksight = point.Adjusted(traverseState);

                    // On the first station backsights get the fourth argument set, on later
                    // stations the third, so each backsight carries exactly one of the two, chosen
                    // by StationIndex.
                    var isReferenced = c.StationIndex == 0;
                    var isControl = c.StationIndex > 0;
                    backsights.Add(new PlotablePoint(point.Name, (Vector)adjustedBacksight, isControl, isReferenced, true));
                }
            }
            return backsights;
        }
        
        /// <summary>
        /// Any state other than Adjusted, Open included, yields UnadjustedCoordinate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Coordinate Adjusted(this Point c, TraverseState traverseState)
        {
            // When complete, use adjusted station coordinates
            if (traverseState == TraverseState.Adjusted)
            {
                return c.CurrentCoordinate;
            }

            // If not complete, then use the working station coordinates
            return c.UnadjustedCoordinate;
        }
    }
}
