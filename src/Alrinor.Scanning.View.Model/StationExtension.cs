/*
 * Converts a station into a StationItem for plotting: its station point plus sideshot points for
 * the targets that measured successfully. Each setup's target results are matched by name to the
 * project's points, and only points with last measured coordinates are plotted. Standard setups
 * add sideshots only when showStdSetupTargets is set, but any non-standard setup marks the station
 * point.
 */
namespace Alrinor.Scanning.View.Model
{
    using System.Linq;
    using Alrinor.Scanning.View.Infrastructure;
    using Alrinor.Scanning.Data;

    public static class StationExtension
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static StationItem ToStationItem(this Station station, IScanStore scanStore, bool showStdSetupTargets)
        {
            // The last flag of the station point records whether any setup uses a non-standard
            // method.
            bool hasAdditionalSetup = station.ScanWorlds.Any(IsAdditionalSetup);
            PlotablePoint point = new PlotablePoint(station.StationPoint.Name, station.StationPoint.CurrentCoordinate, true, true, hasAdditionalSetup);

            var points = new System.Collections.Generic.List<PlotablePoint>();

            foreach (Setup setup in station.ScanWorlds)
            {
                // Non-standard setups always contribute targets; standard ones only when
                // requested.
                if (showStdSetupTargets || setup.Method != SetupMethod.Standard)
                {
                    var source = scanStore.GetResults(setup.ProjectId, setup.Id).OfType<TargetScanResult>();
                    System.Collections.Generic.List<TargetScanResult> validTargets = source.Where(IsValidTarget).ToList();
                    var projectPoints = scanStore.GetPoints(setup.ProjectId);

                    foreach (var targetScanResult in validTargets)
                    {
                        // The first project point with the target's name is taken; a target with
                        // no such point, or a point with no last measured coordinates, is skipped.
                        var measuredPoint = projectPoints.FirstOrDefault(e => e.Name == targetScanResult.Name);
                        if ((measuredPoint != null) && (measuredPoint.LastMeasuredCoordinates != null))
                        {
                            points.Add(new PlotablePoint(measuredPoint.Name, measuredPoint.LastMeasuredCoordinates, false, false, true));
                        }
                    }
                }
            }

            return new StationItem { Station = point, Sideshots = points };
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool IsAdditionalSetup(Setup e)
        {
            return (e.Method != SetupMethod.Standard);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool IsValidTarget(TargetScanResult e)
        {
            return (e.TargetScanResultState == TargetScanResultState.MeasurementSucceeded);
        }
    }

}
