namespace Alrinor.Scanning.View.Model {
    /// <summary>
    /// This enumeration defines different output resection results.
    /// </summary>
    public enum ResectionResultView {
        DNorthing,
        DEasting,
        DHeight,
        // the columns that the C&A resection result screen (025) shows or hides
        StationDeviation,
        StationRotation,
        Sigma
    }
}
