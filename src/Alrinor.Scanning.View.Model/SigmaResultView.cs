namespace Alrinor.Scanning.View.Model {
    /// <summary>
    /// A SigmaResultView enumeration to convert the components shown in the results.
    /// </summary>
    public enum SigmaResultView {
        /// <summary>
        /// Represents the carthesian components.
        /// </summary>
        Carthesian,

        /// <summary>
        /// Represents the polar components.
        /// </summary>
        Polar
    }
}
