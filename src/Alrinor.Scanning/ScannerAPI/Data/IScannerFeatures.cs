namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Interface for scanner features.
    /// </summary>
    public interface IScannerFeatures
    {
        /// <summary>
        /// Indicates whether high quality scan is supported.
        /// </summary>
        bool HasQuality { get;}

        /// <summary>
        /// Indicates whether sensitivity setting of the scan result is available.
        /// </summary>
        bool HasSensitivity { get; }

        /// <summary>
        /// Indicates whether the high sensivity setting is available.
        /// </summary>
        bool HasSensitivityHigh { get; }

        /// <summary>
        /// Indicates whether range scanning mode is available.
        /// </summary>
        bool HasRangeMode { get; }

        bool HasResolution0mm8At10m { get; }

        bool HasLongRangeMode { get; }
    }
}
