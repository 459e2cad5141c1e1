using System;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The filters applied to the points of scan lines read from the scan store.
    /// </summary>
    public class FilterConfiguration : IFilterConfiguration
    {
        public FilterConfiguration(bool removeIntensityOverloaded, bool removeMixedPixels, bool isSmoothingFilter, MixedPixelFilterSetting mixedPixelFilter)
        {
            this.RemoveIntensityOverloaded = removeIntensityOverloaded;
            this.RemoveMixedPixels = removeMixedPixels;
            this.IsSmoothingFilter = isSmoothingFilter;
            this.MixedPixelFilter = mixedPixelFilter;
        }

        /// <summary>
        /// Creates the filters for the lines of a target scan: nothing is removed, and the points of a
        /// flat target are smoothed.
        /// </summary>
        public FilterConfiguration(bool isFlat)
            : this(false, false, isFlat, MixedPixelFilterSetting.Medium)
        {
        }

        public bool RemoveIntensityOverloaded { get; private set; }

        public bool RemoveMixedPixels { get; private set; }

        public bool IsSmoothingFilter { get; private set; }

        public MixedPixelFilterSetting MixedPixelFilter { get; private set; }

        public Tuple<bool, bool, bool, int> GetTuple()
        {
            return Tuple.Create(this.RemoveIntensityOverloaded, this.RemoveMixedPixels, this.IsSmoothingFilter, (int)this.MixedPixelFilter);
        }
    }
}
