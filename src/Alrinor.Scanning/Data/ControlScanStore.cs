namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Constants of the control scan store.
    /// </summary>
    public static class ControlScanStore
    {
        /// <summary>
        /// The pass of a result's binary data (<see cref="BinaryData.Pass"/>).
        /// </summary>
        public static class ResultIndex
        {
            /// <summary>
            /// The data as measured.
            /// </summary>
            public const short Original = 0;
        }
    }
}
