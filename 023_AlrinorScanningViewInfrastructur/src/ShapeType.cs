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
        Scanner
    }
}
