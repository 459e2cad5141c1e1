namespace Alrinor.Scanning.View.Model {
    /// <summary>
    /// Specifies the different plug-in location for GuiProxy
    /// </summary>
    public static class PlugInLocation {
        /// <summary>
        /// Config tab placement
        /// </summary>
        public const string Config = "Config";

        /// <summary>
        /// Main tab placement
        /// </summary>
        public const string Main = "Main";

        /// <summary>
        /// Tools tab placement
        /// </summary>
        public const string Tools = "Tools";

        /// <summary>
        /// Status tab placement
        /// </summary>
        public const string Status = "Status";

        /// <summary>
        /// Manage tab placement
        /// </summary>
        public const string Manage = "Manage";

        /// <summary>
        /// Traverse tab placement
        /// </summary>
        public const string Traverse = "Traverse";
    }
}
