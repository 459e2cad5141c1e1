/*
 * Draws a traverse on a WPF canvas, with stations as shapes that can carry labels and each
 * station's sight lines as arrows. GetPlotLines turns each station into start and end pairs. Draw
 * sizes the canvas from the requested size, fits scale and origin to the points, and then draws
 * all points before any lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Alrinor.Scanning.View.Infrastructure
{
    public abstract class TraversePlotterBase : StationsPlotterBase
    {

        /// <summary>
        /// Lazily yields pairs from each station to its backsights, to its foresight when valid
        /// and, if the option is set, to its sideshots; null lists are skipped.
        /// </summary>
        protected override IEnumerable<Tuple<PlotablePoint, PlotablePoint>> GetPlotLines(IEnumerable<StationItem> traverseItems, StationPlotOptions options)
        {
            foreach (var station in traverseItems.ToArray())
            {
                if (station.Backsights != null) foreach (var backsight in station.Backsights)
                {
                    yield return Tuple.Create<PlotablePoint, PlotablePoint>(station.Station, backsight);
                }

                if (station.Foresight.IsValid)
                {
                    yield return Tuple.Create<PlotablePoint, PlotablePoint>(station.Station, station.Foresight);
                }

                if (options.ShowSideshots && station.Sideshots != null) foreach (var sideShot in station.Sideshots)
                {
                    yield return Tuple.Create<PlotablePoint, PlotablePoint>(station.Station, sideShot);
                }
            }
        }
    }

    public class CanvasTraversePlotter : TraversePlotterBase, ICanvasStationPlotter 
    {
        public Canvas Canvas { get; set; }

        public override void Draw(IEnumerable<StationItem> stations, StationPlotOptions options)
        {
            ZoomFactor = options.ZoomFactor;
            // Materialised once because the stations are walked twice, first by GetPoints and then
            // by GetPlotLines.
            var traverseItems = stations as StationItem[] ?? stations.ToArray();
            var points = GetPoints(traverseItems, options).ToArray();

            Canvas.Margin = new Thickness {
                    Left = 20 + ShapeSize/2,
                    Top = 28,
                    Bottom = 28,
                    Right = 20 + ShapeSize/2 + 60};

            // With ShapeSize 10 and a size of 800 by 600, the margins are 25 and 85 across and 28
            // top and bottom, which leaves a 690 by 544 plot.
            PlotWidth = options.Size.Width - Canvas.Margin.Left - Canvas.Margin.Right;
            PlotHeight = options.Size.Height - Canvas.Margin.Top - Canvas.Margin.Bottom;

            // A size too small for the margins stops here, before the canvas size, scale or origin
            // are changed.
            if (PlotWidth < 1 || PlotHeight < 1)
            {
                return;
            }
            Canvas.Width = PlotWidth;
            Canvas.Height = PlotHeight;

            Center = new Point(PlotWidth / 2, PlotHeight / 2);

            // Scale and origin come from the bounding corners of all points, and both are set
            // before any point is converted to canvas coordinates.
            var corners = CalculateCorners(points);
            Scale = CalculateScale(corners);
            Origin = SetOrigin(corners);
            
            foreach(var point in points)
            {
                if(!point.IsVisible) continue;
                var currentPoint = ToCanvasPosition(point);
            

                if(options.ShowStationLabels && point.IsValid)
                {
                    Canvas.PlotLabel(currentPoint, point.Name, ShapeSize, 16);
                }
                Canvas.PlotShape(currentPoint, point.IsControlPoint ? ShapeType.Square : ShapeType.Circle, ShapeSize);
            }
			
            foreach (var plotLine in GetPlotLines(traverseItems,options))
            {
                var start = ToCanvasPosition(plotLine.Item1);
                var end = ToCanvasPosition(plotLine.Item2);
                // A line is solid only when both of its ends are station points.
                var dashed = !plotLine.Item1.IsStationPoint || !plotLine.Item2.IsStationPoint;
                Canvas.PlotArrow(start, end, dashed);
            }
        }

    }
}
