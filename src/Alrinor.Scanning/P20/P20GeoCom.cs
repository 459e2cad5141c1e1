namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// Stand-in for the scanner's GeoCom link to its sensor board (a device, not rebuilt here; see README):
    /// only the setting that scan control writes.
    /// </summary>
    public static class P20GeoCom
    {
        /// <summary>
        /// Gets or sets the size of the strings the link sends in one piece (4 in the optimized GeoCom mode, 0 otherwise).
        /// </summary>
        public static int COM_SendStringSize { get; set; }
    }
}
