using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Color Quality 
    /// </summary>
    public enum ColorQuality
    {
        Medium,
        High
    }

    /// <summary>
    /// Mixed Pixel Filter
    /// </summary>
    public enum MixedPixelFilter
    {
        Low,
        Medium,
        High
    }

    /// <summary>
    /// Interface for advanced configuration values.
    /// Retrieve this info only if TriMap is set up to get sample points, etc.
    /// </summary>
    public interface IAdvancedConfiguration
    {
        /// <summary>
        /// Gets a value indicating if to remove intensity overload pixels.
        /// </summary>
        bool RemoveIntensityOverloadedPixels { get; }

		bool RemoveMixedPixels { get; }
        MixedPixelFilter MixedPixelFilter { get; }

        /// <summary>
        /// Gets a value indicating if to colorize the white point cloud.
        /// </summary>
        bool ColorizePoints { get; }

        /// <summary>
        /// Gets the color quality
        /// </summary>
        ColorQuality ColorQuality { get; }

        /// <summary>
        /// Gets a value indicating weather to apply environmental corrections.
        /// If set to false this means that environmental corrections are not applied.
        /// </summary>
        bool ApplyEnvironmentalCorrection { get; }

        /// <summary>
        /// Indicates if hardware support should be allowed when preparing sample points.
        /// </summary>
        bool AllowHardwareAcceleration { get; }
    }
}
