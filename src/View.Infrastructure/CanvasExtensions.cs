/*
 * Places WPF elements on a Canvas at given points: text labels, gray-outlined markers, a toggle
 * button showing a target image, a scanner image, and arrows. Each method creates a new element,
 * positions it with the Canvas.Left and Canvas.Top attached properties, and adds it to the canvas
 * children. PlotShape centres its element on the point and returns it so the caller can keep a
 * reference. PlotLabel places text just right of a marker of the given size. The toggle-button
 * style is read from the application resources once, when the class is first used, so that
 * resource must exist by then.
 */
#region using

using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Measurement.Model;
using static System.Windows.Application;

#endregion

namespace Alrinor.Scanning.View.Infrastructure;

/// <summary>
/// Adds a convenient API to plot text, shapes, and ToggleButtons to a Canvas 
/// </summary>
public static class CanvasExtensions
{
    /// <summary>
    /// Read through Application.Current in the static initializer; FindResource throws when
    /// "TargetTogleButton" cannot be found, and the class then fails to initialize for every
    /// method.
    /// </summary>
    private static readonly Style style = (Style)Current.FindResource("TargetTogleButton");

    /// <summary>
    /// Add a text label at the specified point.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void PlotLabel(this Canvas canvas, Point pos, string text, double shapeSize, double height)
    {
        TextBlock tb = new() { Text = text };
        // The left edge sits 0.6 × shapeSize right of pos.X, which is 10% beyond the right edge of
        // a marker centred there; with pos.X 100 and shapeSize 20 the text starts at x = 112.
        Canvas.SetLeft(tb, pos.X + 1.2 * shapeSize / 2);
        // Subtracting half of height centres a line of that height on pos.Y.
        Canvas.SetTop(tb, pos.Y - height / 2);
        _ = canvas.Children.Add(tb);
    }

    /// <summary>
    /// Draw a shape at the specified point.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static UIElement PlotShape(this Canvas canvas, Point pos, ShapeType shapeType, double size)
    {
        UIElement element;
        // Every case either assigns element or throws, so the positioning below always has an
        // element.
        switch (shapeType)
        {
            case ShapeType.Triangle:
                // Triangle builds its outline from Size alone, so Width and Height stay unset
                // here.
                element = new Triangle()
                {
                    Size = size,
                    Stroke = Brushes.Gray,
                    StrokeThickness = 1
                };
                break;
            case ShapeType.Ellipse:
                element = new Ellipse()
                {
                    Width = size,
                    Height = size,
                    Stroke = Brushes.Gray,
                    StrokeThickness = 1
                };
                break;
            case ShapeType.Square:
                element = new Rectangle()
                {
                    Width = size,
                    Height = size,
                    Stroke = Brushes.Gray,
                    StrokeThickness = 1
                };
                break;
            case ShapeType.Diamond:
                // The four vertices are the edge midpoints of the size-by-size box: top, right,
                // bottom, left.
                element = new Polygon()
                {
                    Points = new PointCollection { new(size / 2, 0), new(size, size / 2), new(size / 2, size), new(0, size / 2) },
                    Stroke = Brushes.Gray,
                    StrokeThickness = 1
                };
                break;
            case ShapeType.Target:
                Image image = new()
                {
                    Source = new System.Windows.Media.Imaging.BitmapImage(
                            new Uri("pack://application:,,,/View.Infrastructure;component/Images/target_bw.png"))
                };

                element = new System.Windows.Controls.Primitives.ToggleButton
                {
                    Width = size,
                    Height = size,
                    Content = image,
                    Style = style
                };
                break;
            case ShapeType.Scanner:
                // Only Width is set, so the height follows the bitmap's aspect ratio. The vertical
                // offset below still uses size/2, so only a square image is exactly centred.
                element = new Image
                {
                    Source = new System.Windows.Media.Imaging.BitmapImage(
                            new Uri("pack://application:,,,/View.Infrastructure;component/Images/Scanner_Px0.png")),
                    Width = size
                };
                break;
            default:
                // A ShapeType value with no case here throws before anything is added to the
                // canvas.
                throw new Exception("Unknown ShapeType");
        }

        // Offsetting by half the size centres the size-by-size box on pos; with pos (50, 40) and
        // size 10, the top-left corner is (45, 35).
        Canvas.SetLeft(element, pos.X - size / 2);
        Canvas.SetTop(element, pos.Y - size / 2);
        _ = canvas.Children.Add(element);
        return element;
    }

    /// <summary>
    /// Plots an arrow pointing at 'end' eminating from 'start'
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void PlotArrow(this Canvas canvas, Point start, Point end, bool dashed = false)
    {
        // The endpoints are copied straight from start and end, and the head size is fixed at 10
        // by 5 for every arrow.
        Arrow arrow = new()
        {
            X1 = start.X,
            Y1 = start.Y,
            X2 = end.X,
            Y2 = end.Y,
            Stroke = Brushes.Black,
            StrokeThickness = 1,
            HeadWidth = 10,
            HeadHeight = 5
        };

        if (dashed)
        {
            // WPF scales dash lengths by StrokeThickness, so at thickness 1 this gives 6 units of
            // line followed by 2 units of gap.
            arrow.StrokeDashArray = new DoubleCollection() { 6, 2 };
        }
        _ = canvas.Children.Add(arrow);
    }

}
