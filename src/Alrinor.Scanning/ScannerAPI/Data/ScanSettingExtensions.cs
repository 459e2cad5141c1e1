using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// The scan settings of the API turned into the store's resolution type and the quality profile index,
    /// as <see cref="ScanResultImpl"/> converts them.
    /// </summary>
    internal static class ScanSettingExtensions
    {
        internal static ResolutionType ConvertToResolutionType(this ScanResolution scanResolution)
        {
            return ScanResultImpl.ConvertToResolutionType(scanResolution);
        }

        internal static int ConvertToQualityProfile(this ScanQuality scanQuality)
        {
            return ScanResultImpl.ConvertToQualityProfile(scanQuality);
        }

        internal static int ConvertToQualityProfile(this ScanSensitivity scanSensitivity)
        {
            return ScanResultImpl.ConvertToQualityProfile(scanSensitivity);
        }
    }
}
