namespace Alrinor.Scanning.Measurement
{
    using System.Collections.Generic;

    /// <summary>
    /// Debug switches of the system's modules, set by the system at start-up and read by the modules.
    /// </summary>
    public class DebugManager
    {
        public enum DebugProperties
        {
            TargetFitCapture,
            SaveOriginalCanonImage,
            SaveOriginalVectronixImage
        }

        public DebugManager()
        {
            this.Properties = new Dictionary<DebugProperties, string>();
        }

        public IDictionary<DebugProperties, string> Properties { get; private set; }

        /// <summary>
        /// The value of a switch, or null when it was never set.
        /// </summary>
        public string GetProperty(DebugProperties property)
        {
            string value;
            return this.Properties.TryGetValue(property, out value) ? value : null;
        }
    }
}
