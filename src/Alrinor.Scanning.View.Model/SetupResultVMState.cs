namespace Alrinor.Scanning.View.Model {
    /// <summary>
    /// Tracks the state that is being represented
    /// </summary>
    public enum SetupResultVMState {
        /// <summary>
        /// Initial state
        /// </summary>
        Unknown,

        /// <summary>
        /// Represents dismissal of the view
        /// </summary>
        SaveSetup,

        /// <summary>
        /// Represents dismissal of the view
        /// </summary>
        DiscardSetup,

        /// <summary>
        /// Represents dismissal of the view
        /// </summary>
        RedoActivityGroup,

        /// <summary>
        /// Represents dismissal of the view
        /// </summary>
        AddTargets
    }
}
