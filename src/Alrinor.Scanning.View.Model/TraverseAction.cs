namespace Alrinor.Scanning.View.Model {
    /// <summary>
    /// Provides a set of actions to perform for a given traverse result.
    /// </summary>
    public enum TraverseAction {

        /// <summary>
        /// Neutral choice.
        /// </summary>
        None,

        /// <summary>
        /// An action defined to move the instrument.
        /// </summary>
        Move,

        /// <summary>
        /// An action defined to close the instrument dialog.
        /// </summary>
        Close,
        
        /// <summary>
        /// An action defined to abort the traverse operation.
        /// </summary>
        Abort
    }
}
