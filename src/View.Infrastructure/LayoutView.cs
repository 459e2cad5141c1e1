namespace Alrinor.Scanning.View.Infrastructure
{
    /// <summary>
    /// The suggested soft keyboard layouts.
    /// </summary>
    public enum LayoutView
    {
        /// <summary>
        /// The default layout.
        /// </summary>
        Standard,

        /// <summary>
        /// The shift key layout.
        /// </summary>
        StandardShift,

        /// <summary>
        /// The numeric layout.
        /// </summary>
        Numeric,

        /// <summary>
        /// The numeric shift layout.
        /// </summary>
        NumericShift
    }
}
