namespace Alrinor.Scanning.View.Model {
    public enum MmiMode {
        /// <summary>
        /// TS50 OR
        /// TS16 mode exact pointing
        /// TS15
        /// </summary>
        Simple,

        /// <summary>
        /// TS16 mode fast pointing
        /// MS03_60 OR
        /// TS24 OR
        /// TM30
        /// </summary>
        Full,

        /// <summary>
        /// MS03_90 AND TM90_P20P30 (10x telescope)
        /// </summary>
        SimpleOnP20,

        /// <summary>
        /// ScanStation in profile mode. No button-panel
        /// </summary>
        Profiler
    }
}
