/*
 * Translates enum values one at a time between the Data-qualified ScannerAPI enums and the
 * scanner-side enums, so wrappers such as PowerSourceInfoImpl can expose API values. Most methods
 * map with explicit switch cases and throw InvalidEnumArgumentException or
 * ArgumentOutOfRangeException for anything unlisted. Four methods instead match on member name
 * through Enum.TryParse. Several pairs are not exact inverses, so a value converted one way may
 * not survive the trip back. The class keeps no state, so calls need no particular order.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.ScannerAPI.Converters
{
    internal static class EnumConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Data.Face ConvertToApiFace(Face face)
        {
            // Only Face1 is matched; every other value, including an undefined one, falls through
            // to Face2 instead of throwing.
            switch (face)
            {
                case Face.Face1:
                    return Data.Face.Face1;
                default:
                    return Data.Face.Face2;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Face ConvertFromApiFace(Data.Face face)
        {
            // Unlike the opposite direction, any value other than Face1 or Face2 is rejected with
            // InvalidEnumArgumentException.
            switch (face)
            {
                case Data.Face.Face1:
                    return Face.Face1;
                case Data.Face.Face2:
                    return Face.Face2;
                default:
                    throw new InvalidEnumArgumentException("face", (int)face, typeof(Data.Face));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RangeScanMode ConvertToRangeScanMode(Data.ScanMode scanMode)
        {
            switch (scanMode)
            {
                case Data.ScanMode.Speed:
                    return RangeScanMode.Speed;
                case Data.ScanMode.Range:
                    return RangeScanMode.Range;
                case Data.ScanMode.MediumRange:
                    return RangeScanMode.MediumRange;
                case Data.ScanMode.LongRange:
                    return RangeScanMode.LongRange;
                // FixRange has no same-named counterpart and becomes Standard; ConvertToScanMode
                // has no Standard case, so that result throws if it is converted back.
                case Data.ScanMode.FixRange:
                    return RangeScanMode.Standard;
                default:
                    throw new InvalidEnumArgumentException("scanMode", (int)scanMode, typeof(Data.ScanMode));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Data.ScanMode ConvertToScanMode(RangeScanMode rangeScanMode)
        {
            switch (rangeScanMode)
            {
                case RangeScanMode.Speed:
                    return Data.ScanMode.Speed;
                case RangeScanMode.Range:
                    return Data.ScanMode.Range;
                case RangeScanMode.MediumRange:
                    return Data.ScanMode.MediumRange;
                case RangeScanMode.LongRange:
                    return Data.ScanMode.LongRange;
                default:
                    throw new InvalidEnumArgumentException("rangeScanMode", (int)rangeScanMode, typeof(RangeScanMode));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Data.FitType ConvertToFitType(TargetFitType targetFitType)
        {
            Data.FitType result;
            // Matching is by member name, not by numeric value: the source value is formatted with
            // ToString and parsed as the target type, case-sensitively. A name missing from the
            // target makes TryParse fail, and the exception follows. An undefined source value
            // formats as digits, which TryParse accepts, so it passes through as the same number.
            bool b = Enum.TryParse(targetFitType.ToString(), out result);
            if (b) return result;
            throw new InvalidEnumArgumentException("targetFitType", (int)targetFitType, typeof(TargetFitType));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TargetFitType ConvertToTargetFitType(Data.FitType fitType)
        {
            TargetFitType result;
            // This is the same name-based round trip as ConvertToFitType in the other direction,
            // so a member present in both enums converts both ways whatever its underlying number.
            bool b = Enum.TryParse(fitType.ToString(), out result);
            if (b) return result;
            throw new InvalidEnumArgumentException("fitType", (int)fitType, typeof(Data.FitType));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ImageWhiteBalance ConvertToImageWhiteBalance(Data.WhiteBalance whiteBalance)
        {
            ImageWhiteBalance result;
            // This is name-based like the fit type converters, so a white balance setting converts
            // in both directions only if its member name is spelled identically in both enums.
            bool b = Enum.TryParse(whiteBalance.ToString(), out result);
            if (b) return result;
            throw new InvalidEnumArgumentException("whiteBalance", (int)whiteBalance, typeof(Data.WhiteBalance));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Data.WhiteBalance ConvertToWhiteBalance(ImageWhiteBalance imageWhiteBalance)
        {
            Data.WhiteBalance result;
            bool b = Enum.TryParse(imageWhiteBalance.ToString(), out result);
            if (b) return result;
            throw new InvalidEnumArgumentException("imageWhiteBalance", (int)imageWhiteBalance, typeof(ImageWhiteBalance));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Data.SourceType ConvertToSourceType(PowerSourceType powerSourceType)
        {
            // Only Battery and External are mapped; any other power source type throws, which also
            // aborts PowerSourceInfoImpl construction.
            switch (powerSourceType)
            {
                case PowerSourceType.Battery:
                    return Data.SourceType.Battery;
                case PowerSourceType.External:
                    return Data.SourceType.External;
                default:
                    throw new InvalidEnumArgumentException("powerSourceType", (int)powerSourceType, typeof(PowerSourceType));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ScannerAPI.Control.TiltCompensation ConvertToApiTiltCompensation(Scanning.Control.TiltCompensation tiltCompensation)
        {
            // Member names differ across the two enums: Dynamic pairs with On and Unsupported with
            // AlwaysOff, and ConvertFromApiTiltCompensation reverses exactly these three pairs.
            switch (tiltCompensation)
            {
                case Scanning.Control.TiltCompensation.Dynamic:
                    return ScannerAPI.Control.TiltCompensation.On;
                case Scanning.Control.TiltCompensation.Off:
                    return ScannerAPI.Control.TiltCompensation.Off;
                case Scanning.Control.TiltCompensation.Unsupported:
                    return ScannerAPI.Control.TiltCompensation.AlwaysOff;
                default:
                    throw new ArgumentOutOfRangeException("tiltCompensation", tiltCompensation, null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Scanning.Control.TiltCompensation ConvertFromApiTiltCompensation(ScannerAPI.Control.TiltCompensation tiltCompensation)
        {
            switch (tiltCompensation)
            {
                case ScannerAPI.Control.TiltCompensation.On:
                    return Scanning.Control.TiltCompensation.Dynamic;
                case ScannerAPI.Control.TiltCompensation.Off:
                    return Scanning.Control.TiltCompensation.Off;
                case ScannerAPI.Control.TiltCompensation.AlwaysOff:
                    return Scanning.Control.TiltCompensation.Unsupported;
                default:
                    throw new ArgumentOutOfRangeException("tiltCompensation", tiltCompensation, null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ImageResolution ConvertToImageResolution(Data.PictureResolution pictureResolution)
        {
            // This conversion runs one way only. Each picture resolution maps to the image
            // resolution with the same numeric suffix, and anything else throws
            // ArgumentOutOfRangeException.
            switch (pictureResolution)
            {
                case Data.PictureResolution.Res960:
                    return ImageResolution.ImageResolution960;
                case Data.PictureResolution.Res640:
                    return ImageResolution.ImageResolution640;
                case Data.PictureResolution.Res1920:
                    return ImageResolution.ImageResolution1920;
                default:
                    throw new ArgumentOutOfRangeException("pictureResolution", pictureResolution, null);
            }
        }
    }
}
