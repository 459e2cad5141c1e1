namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Interface for range filter.
    /// </summary>
    public interface IRangeFilter
    {
        /// <summary>
        /// Gets a value indicating whether to apply the filter when scanning.
        /// </summary>
        bool ApplyFilter { get; }

        /// <summary>
        /// Gets the minimum acceptable range in meter.
        /// </summary>
        double MinRange { get; }

        /// <summary>
        /// Gets the maximum acceptable range in meter.
        /// </summary>
        double MaxRange { get; }
    }
}
