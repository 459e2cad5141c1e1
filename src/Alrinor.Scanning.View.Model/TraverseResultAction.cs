namespace Alrinor.Scanning.View.Model {
    /// <summary>
    /// Provides a set of traverse result action choices to be displayed on the traverse result window.
    /// </summary>
    public enum TraverseResultAction {
        /// <summary>
        /// Show the adjusted points.
        /// </summary>
        ShowAdjusted,

        /// <summary>
        /// Show the unadjusted points of a traverse.
        /// </summary>
        ShowUnadjusted,

        /// <summary>
        /// Continue the traverse.
        /// </summary>
        Continue,

        /// <summary>
        /// Open traverse.
        /// </summary>
        OpenTraverse
    }
}
