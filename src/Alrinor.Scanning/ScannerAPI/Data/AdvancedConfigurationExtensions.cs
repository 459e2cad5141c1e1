/*
 * Builds a filter configuration from an advanced configuration's pixel-removal settings plus a
 * smoothing flag that the caller supplies, because the advanced configuration has no smoothing
 * setting of its own.
 */
using Alrinor.Scanning.Data;
using Alrinor.Scanning.ScannerAPI.Data;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    public static class AdvancedConfigurationExtensions
    {
    [MethodImpl(MethodImplOptions.NoInlining)]
        public static IFilterConfiguration GetFilterConfiguration(this IAdvancedConfiguration advancedConfiguration, bool smoothingFilter)
        {
            var removeIntensityOverloadeds = advancedConfiguration.RemoveIntensityOverloadedPixels;
            var removeMixedPixels = advancedConfiguration.RemoveMixedPixels;
            var isSmoothingFilter = smoothingFilter;
            // The cast maps by underlying integer value, so Low 0, Medium 1 and High 2 become
            // whichever MixedPixelFilterSetting members carry those numbers; reordering either
            // enum silently changes the mapping.
            var mixedPixelFilter = (MixedPixelFilterSetting)advancedConfiguration.MixedPixelFilter;

            return new FilterConfiguration(removeIntensityOverloadeds, removeMixedPixels, isSmoothingFilter, mixedPixelFilter);
        }
    }
}
