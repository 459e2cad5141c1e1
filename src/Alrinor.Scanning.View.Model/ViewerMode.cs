namespace Alrinor.Scanning.View.Model {
    /// <summary>
    /// Specifies the viewer mode open for the video display.
    /// </summary>
    public enum ViewerMode {
        None,

        /// <summary>
        /// Center button changes to mom for MainVm or center target for SetupVm.
        /// </summary>
        MoveCenter,

        /// <summary>
        /// Center button changes to pan.
        /// </summary>
        Pan,

        /// <summary>
        /// Center button changes to picking fence.
        /// </summary>
        Fence,

        /// <summary>
        /// Pick target button pressed.
        /// </summary>
        PickTarget,

        /// <summary>
        /// The large fence mode.
        /// </summary>
        LargeFence,
    }
}
