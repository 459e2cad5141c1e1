namespace Alrinor.Scanning.View.Model {
    public enum StdSetupConfigType {
        /// <summary>
        /// The configuration is being automatically gereated using the StdSetupFactory.
        /// </summary>
        Automatic,

        /// <summary>
        /// The configuration has been loaded from a file or has been defined manually. A custom
        /// set up configuration must be constant and not altered by software intervention.
        /// </summary>
        Custom
    }
}
