namespace Alrinor.Scanning.View.Model {
    /// <summary>
    /// Defines the order in which backsight, foresight and data are measured during a traverse.
    /// </summary>
    public enum TraverseMeasSequence {
        /// <summary>
        /// Backsight, foresight, then data.
        /// </summary>
        BsFsData,

        /// <summary>
        /// Backsight, data, then foresight.
        /// </summary>
        BsDataFs
    }
}
