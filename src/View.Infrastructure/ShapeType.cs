namespace Alrinor.Scanning.View.Infrastructure
{
    /// <summary>
    /// The plotable point shape types.
    /// </summary>
    public enum ShapeType
    {
        /// <summary>
        /// The triangular shape.
        /// </summary>
        Triangle,

        /// <summary>
        /// The elliptical shape.
        /// </summary>
        Ellipse,

        /// <summary>
        /// The 'target' shape, which is a 'bulls-eye'.
        /// </summary>
        Target,

        /// <summary>
        /// The 'scanner' shape, similar to the scanner icon.
        /// </summary>
        Scanner,

        /// <summary>
        /// A square; the traverse plot's control points.
        /// </summary>
        Square,

        /// <summary>
        /// A diamond; the target map's stations.
        /// </summary>
        Diamond,

        /// <summary>
        /// A circle; the traverse plot's other points.
        /// </summary>
        Circle = Ellipse,

        /// <summary>
        /// A control point in the project plot.
        /// </summary>
        Ctp = Triangle,

        /// <summary>
        /// Any other point (sideshot, station) in the project plot.
        /// </summary>
        Sst = Ellipse,

        /// <summary>
        /// A target in the target map: the toggle button that picks it.
        /// </summary>
        OutlinedCircle = Target
    }
}
