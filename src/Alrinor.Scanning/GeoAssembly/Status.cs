namespace Alrinor.Scanning.GeoAssembly
{
    /// <summary>
    /// Geoassembly Status.
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// The device is ready.
        /// </summary>
        Ready = 0,

        /// <summary>
        /// The device is running.
        /// </summary>
        Running,

        /// <summary>
        /// Scanning is running.
        /// </summary>
        Scanning,

        /// <summary>
        /// The device is faulted.
        /// </summary>
        Faulted,

        /// <summary>
        /// Not known operation/mode.
        /// </summary>
        Other
    }
}
