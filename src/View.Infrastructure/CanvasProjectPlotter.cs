/*
 * Lays out and draws a station traverse on a WPF Canvas. Draw sizes the canvas from the requested
 * size minus margins and gets the points from the base class. It takes their bounding box to
 * derive the scale and origin, draws a label and shape for each visible point, then draws arrows
 * from each station to its sideshots. PlotWidth and PlotHeight must be set before the scale is
 * computed, and the scale before the origin, because each step reads the fields set by the one
 * before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Infrastructure {
    public class CanvasProjectPlotter : StationsPlotterBase, ICanvasStationPlotter {
        public Canvas Canvas { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Draw(IEnumerable<StationItem> stations, StationPlotOptions options) {
            ZoomFactor = options.ZoomFactor;
            StationItem[] stationsArray = stations as StationItem[] ?? stations.ToArray();
            PlotablePoint[] points = GetPoints(stationsArray, options).ToArray();
            // Margins leave room for half a shape on each side plus a label on the right. With
            // ShapeSize 20 that is 30 left, 90 right and 28 top and bottom, so a 500 by 300 area
            // gives a 380 by 244 plot.
            Canvas.Margin = new Thickness {
                Left = 20 + ShapeSize / 2, Top = 28, Bottom = 28, Right = 20 + ShapeSize / 2 + DefaultLabelWidth
            };
            PlotWidth = options.Size.Width - Canvas.Margin.Left - Canvas.Margin.Right;
            PlotHeight = options.Size.Height - Canvas.Margin.Top - Canvas.Margin.Bottom;
            // When the area is too small, nothing is drawn and the canvas size is left as it was.
            if (PlotWidth < 1 || PlotHeight < 1)
                return;
            Canvas.Width = PlotWidth;
            Canvas.Height = PlotHeight;
            Center = new Point(PlotWidth / 2, PlotHeight / 2);
            // The corners span every generated point, hidden ones included, so showing or hiding
            // stations or sideshots does not change the scale.
            Point[] corners = CalculateCorners(points);
            Scale = CalculateScale(corners);
            Origin = SetOrigin(corners);
            foreach (PlotablePoint point in points.Distinct().Where(point => point.IsVisible)) {
                var pt = ToCanvasPosition(point);
                // Invalid points get a shape but never a label. Station labels and all other
                // labels are switched by separate options.
                if (point.IsValid) {
                    if (point.IsStationPoint) {
                        if (options.ShowStationLabels) {
                            Canvas.PlotLabel(pt, point.Name, ShapeSize, DefaultLabelHeight);
                        }
                    } else if (options.ShowSideshotsLabels) {
                        Canvas.PlotLabel(pt, point.Name, ShapeSize, DefaultLabelHeight);
                    }
                }
                Canvas.PlotShape(pt, point.IsControlPoint ? ShapeType.Ctp : ShapeType.Sst, ShapeSize);
            }
            foreach (Tuple<PlotablePoint, PlotablePoint> line in GetPlotLines(stationsArray, options)) {
                Point point1 = ToCanvasPosition(line.Item1);
                Point point2 = ToCanvasPosition(line.Item2);
                Canvas.PlotArrow(point1, point2, false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override IEnumerable<Tuple<PlotablePoint, PlotablePoint>> GetPlotLines(IEnumerable<StationItem> stations, StationPlotOptions options) {
            if (options.ShowStations && options.ShowSideshots) {
                var stationsArray = stations.ToArray();
                foreach (StationItem station in stationsArray) {
                    if (station.Station.IsVisible && station.Sideshots != null) {
                        foreach (PlotablePoint plotablePoint in station.Sideshots) {
                            yield return Tuple.Create(station.Station, plotablePoint);
                        }
                    }
                }
            }
        }
    }
}
