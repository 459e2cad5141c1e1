namespace Alrinor.Scanning.View.Model {
    /// <summary>
    /// This enumeration defines different output resection results.
    /// </summary>
    public enum ResectionResultView {
        DNorthing,
        DEasting,
        DHeight
    }
}
