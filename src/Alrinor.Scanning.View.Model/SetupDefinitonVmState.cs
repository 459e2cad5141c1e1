namespace Alrinor.Scanning.View.Model {
    /// <summary>
    /// An internal set of states to make this set up definition process
    /// recognise more operation options.
    /// </summary>
    public enum SetupDefinitonVmState {

        /// <summary>
        /// The initial state.
        /// </summary>
        Unknown,

        /// <summary>
        /// Save the set up definition.
        /// </summary>
        SaveSetup,

        /// <summary>
        /// Discard what has been done in the set up definition.
        /// </summary>
        DiscardSetup,
    }
}
