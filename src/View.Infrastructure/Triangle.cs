#region using

using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

#endregion

namespace Alrinor.Scanning.View.Infrastructure;

/// <summary>
/// Isosceles triangle that points upwards.
/// </summary>
/// <note>
/// The triangle fills the manifold bounding box.
/// </note>
public class Triangle : Shape
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Triangle()
        : base()
    {
    }

    /// <summary>
    /// Size of the triangle (edge length)
    /// </summary>
    public double Size { get; set; }

    protected override Geometry DefiningGeometry
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            Point base1 = new(0, Size);
            Point base2 = new(Size, Size);
            Point top = new(Size / 2, 0);

            List<PathSegment> segments = new(3)
            {
                new LineSegment(base1, true),
                new LineSegment(base2, true),
                new LineSegment(top, true)
            };
            List<PathFigure> figures = new(1);

            PathFigure figure = new(base1, segments, true);
            figures.Add(figure);

            return new PathGeometry(figures, FillRule.EvenOdd, null);
        }
    }
}
