/*
 * Holds the shared geometry for station plotters: it builds the point list from station items,
 * finds their bounding box and maps survey coordinates to canvas coordinates. Derived Draw methods
 * fill the protected fields in turn (plot size, centre, scale, origin, zoom). ToCanvasPosition
 * reads all of these fields, so its results only make sense after that setup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Alrinor.Scanning.View.Infrastructure {
    public abstract class StationsPlotterBase : IStationsPlotter {
        protected const double DefaultLabelWidth = 60;
        protected const double DefaultLabelHeight = 16;
        protected Point Center;
        protected double Scale;
        protected Point Origin;
        protected double PlotWidth;
        protected double PlotHeight;
        protected double ZoomFactor;

        public abstract void Draw(IEnumerable<StationItem> stations, StationPlotOptions options);

        protected abstract IEnumerable<Tuple<PlotablePoint, PlotablePoint>> GetPlotLines(IEnumerable<StationItem> stations, StationPlotOptions options);

        protected virtual double ShapeSize {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 20; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected double CalculateScale(Point[] corners) {
            var leftCorner = corners[0];
            var rightCorner = corners[1];

            var xRange = rightCorner.X - leftCorner.X;
            var yRange = rightCorner.Y - leftCorner.Y;

            var xScale = PlotWidth / xRange;
            var yScale = PlotHeight / yRange;

            var scale = double.MaxValue;
            scale = Math.Min(scale, xScale);
            scale = Math.Min(scale, yScale);

            return scale;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Point[] CalculateCorners(IEnumerable<PlotablePoint> points) {
            double x1 = double.MaxValue;
            double x2 = double.MinValue;
            double y1 = double.MaxValue;
            double y2 = double.MinValue;
            
            foreach (var p in points) {
                x1 = Math.Min(x1, p.X);
                x2 = Math.Max(x2, p.X);
                y1 = Math.Min(y1, p.Y);
                y2 = Math.Max(y2, p.Y);
            }

            var leftCorner = new Point(x1, y1);
            var rightCorner = new Point(x2, y2);

            return new[] {leftCorner, rightCorner};
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point SetOrigin(Point[] corners) {
            var leftCorner = corners[0];
            var rightCorner = corners[1];
            var center = new Point((leftCorner.X + rightCorner.X) / 2, (leftCorner.Y + rightCorner.Y) / 2);

            var x = center.X * Scale - PlotWidth / 2;
            var y = center.Y * Scale - PlotHeight / 2;

            return new Point(x, y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Point ToCanvasPosition(PlotablePoint vector) {
            // Y is flipped because canvas Y grows downward; with the numbers above, the point
            // (100, 50) maps to (190, 122), the plot centre. Zoom then scales the offset from
            // Center, so that point stays fixed.
            var p = new Point(vector.X * Scale - Origin.X, PlotHeight - (vector.Y * Scale - Origin.Y));
            var r = (p - Center) * ZoomFactor + Center;
            return r;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected IEnumerable<PlotablePoint> GetPoints(IEnumerable<StationItem> stations, StationPlotOptions options) {
            // Backsights and sideshots are yielded only when no station in the list has the same
            // name, so a station is not added again through them; the same backsight can still be
            // yielded for several stations. Stations and sideshots come from Clone with visibility
            // set from the options, while backsights and the foresight keep their own flags.
            StationItem[] stationsArray = stations.ToArray();
            for (int i = 0; i < stationsArray.Length; ++i) {
                StationItem station = stationsArray[i];
                if (station.Backsights != null) {
                    foreach (var backsight in station.Backsights) {
                        if (stationsArray.All(c => c.Station.Name != backsight.Name)) {
                            yield return backsight;
                        }
                    }
                }
                var clone1 = station.Station.Clone();
                clone1.IsVisible = options.ShowStations;
                yield return clone1;
                // Only the last station's valid foresight is added, and only when it is neither
                // the first station nor one of the first station's backsights, since those are
                // already in the list.
                if (i == stationsArray.Length - 1 && station.Foresight != null && station.Foresight.IsValid &&
                    station.Foresight.Name != stationsArray[0].Station.Name &&
                    (stationsArray[0].Backsights == null ||
                     stationsArray[0].Backsights.All(c => c.Name != station.Foresight.Name))) {
                    yield return station.Foresight;
                }
                if (station.Sideshots != null) {
                    foreach (var sideshot in station.Sideshots) {
                        if (stationsArray.All(c => c.Station.Name != sideshot.Name)) {
                            var clone2 = sideshot.Clone();
                            clone2.IsVisible = options.ShowSideshots;
                            yield return clone2;
                        }
                    }
                }
            }
        }
    }
}
