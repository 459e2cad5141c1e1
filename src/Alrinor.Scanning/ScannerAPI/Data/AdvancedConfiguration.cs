/*
 * Holds a mutable set of scan processing options behind IAdvancedConfiguration, covering pixel
 * filtering, colorization, environmental correction and hardware acceleration. Both constructors
 * fill every property, and all setters stay public, so callers may change options after
 * construction.
 */
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    public class AdvancedConfiguration : IAdvancedConfiguration
    {
        /// <summary>
        /// This three-flag shorthand turns colorization off, uses ColorQuality.Medium, and turns
        /// environmental correction and hardware acceleration on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AdvancedConfiguration(bool removeIntensityOverloadedPixels, bool removeMixedPixels, MixedPixelFilter mixedPixelFilter)
            : this(removeIntensityOverloadedPixels, removeMixedPixels, mixedPixelFilter, false, ColorQuality.Medium, true, true)
        { }
        /// <summary>
        /// The last two parameters default to true, so callers that omit them get the same values
        /// as the shorter constructor; colorizePoints and colorQuality must always be given here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AdvancedConfiguration(bool removeIntensityOverloadedPixels, bool removeMixedPixels, MixedPixelFilter mixedPixelFilter,
            bool colorizePoints, ColorQuality colorQuality, bool applyEnvironmentalCorrection = true, bool allowHardwareAcceleration = true)
        {
            RemoveIntensityOverloadedPixels = removeIntensityOverloadedPixels;
            RemoveMixedPixels = removeMixedPixels;
            MixedPixelFilter = mixedPixelFilter;
            ColorizePoints = colorizePoints;
            ColorQuality = colorQuality;
            ApplyEnvironmentalCorrection = applyEnvironmentalCorrection;
            AllowHardwareAcceleration = allowHardwareAcceleration;
        }

        public bool RemoveIntensityOverloadedPixels { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public bool RemoveMixedPixels { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public MixedPixelFilter MixedPixelFilter { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public bool ColorizePoints { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public ColorQuality ColorQuality { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public bool ApplyEnvironmentalCorrection { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public bool AllowHardwareAcceleration { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
