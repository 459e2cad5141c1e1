namespace Alrinor.Scanning.View.Infrastructure
{
    /// <summary>
    /// The suggested viewport faces.
    /// </summary>
    public enum CubeFace
    {
        /// <summary>
        /// The viewport top.
        /// </summary>
        Top,

        /// <summary>
        /// The viewport bottom.
        /// </summary>
        Bottom,

        /// <summary>
        /// The viewport front.
        /// </summary>
        Front,

        /// <summary>
        /// The viewport back.
        /// </summary>
        Back,

        /// <summary>
        /// The viewport left side.
        /// </summary>
        Left,

        /// <summary>
        /// The viewport right side.
        /// </summary>
        Right
    }
}
