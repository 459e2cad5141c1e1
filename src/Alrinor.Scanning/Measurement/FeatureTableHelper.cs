/*
 * Builds a new feature table for a scanner model from two inputs. One is the scan settings family
 * that QualityCalulationsFactory reports for the model. The other is the group the model falls in:
 * BLK, profiler, TSP1000/TSP1500 or any other. GetScannerType turns an instrument type string into
 * the ScannerType that Get takes. The table is a private class filled in one object initializer
 * and handed out only as the read-only IFeatureTable.
 */
using System;
using System.Linq;

namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// The feature table of each scanner model. The scan settings follow <see cref="QualityCalulationsFactory"/>'s family
    /// (sensitivity or quality slider; none for the BLK scanners, which also have no range mode). The profilers (GaMax,
    /// Pme) have none of the scan options, and TSP1000/TSP1500 reach <see cref="RangeScanMode.LongRange"/>. Other models
    /// have no range limit, and their firmware needs no minimum version for a feature.
    /// </summary>
    public static class FeatureTableHelper
    {
        /// <summary>
        /// This is the lowest four-part version, 0.0.0.0. Every MinVersion property of every table
        /// is set to it.
        /// </summary>
        private static readonly Version AnyVersion = new Version(0, 0, 0, 0);

        public static IFeatureTable Get(ScannerType scannerType)
        {
            ScanSettingsFamily family = QualityCalulationsFactory.GetScanSettingsFamily(scannerType);
            bool isBlk = scannerType == ScannerType.BLK360 || scannerType == ScannerType.BLK360_RGB;
            // BLK and profiler models lose every scan option through hasScanOptions, but profilers
            // keep the full range mode.
            bool isProfiler = scannerType == ScannerType.GaMax || scannerType == ScannerType.Pme;
            bool hasScanOptions = !isBlk && !isProfiler;
            // Starts from the RangeScanMode member with the largest underlying value, which every
            // model except BLK and TSP1000/TSP1500 keeps. Adding a higher enum member raises it
            // for those models.
            RangeScanMode maxRangeMode = Enum.GetValues(typeof(RangeScanMode)).Cast<RangeScanMode>().Max();
            if (isBlk)
            {
                maxRangeMode = RangeScanMode.None;
            }
            else if (scannerType == ScannerType.TSP1000 || scannerType == ScannerType.TSP1500)
            {
                maxRangeMode = RangeScanMode.LongRange;
            }

            // For example, BLK360 gives MaxRangeMode None, so HasRangeMode and every
            // hasScanOptions flag are false. TSP1500 gives LongRange with HasRangeMode true.
            // HasFiberLaser and HasOrangeColor are false and the wavelength is the same for every
            // model. Each call builds a new table, so tables from different calls share no state.
            return new FeatureTable
            {
                MaxRangeMode = maxRangeMode,
                HasRangeMode = maxRangeMode != RangeScanMode.None,
                HasSensitivity = family == ScanSettingsFamily.Sensitivity,
                HasQualityOrSensitivitySlider = family != ScanSettingsFamily.Family1,
                HasCustomResolution = hasScanOptions,
                HasResolution0mm8 = hasScanOptions,
                HasResolutionDistanceOption = hasScanOptions,
                HasFiberLaser = false,
                HasOrangeColor = false,
                IsProductionType = scannerType != ScannerType.GenericScannerType && scannerType != ScannerType.Unknown,
                IsEnvironmentalCorrectionSupported = hasScanOptions,
                IsCheckTiltCompensatorSupported = hasScanOptions,
                IsTraverseSupported = hasScanOptions,
                LaserWavelengthInNanoMeter = 658,
                HasMonitoring = true,
                HasSynchInfo = true,
                HasTransactions = true,
                IsStoreOnRemoteComputerSupported = true,
                MinVersion = AnyVersion,
                MinVersionForMonitoring = AnyVersion,
                MinVersionForSynchInfo = AnyVersion,
                MinVersionForTransactions = AnyVersion,
                MinVersionForStoreOnRemoteComputer = AnyVersion,
                MinVersionForEpcRingBoard = AnyVersion,
                MinVersionForCameraFilterV2 = AnyVersion,
                MinVersionForCameraNewAdv = AnyVersion,
                MinVersionForHasWirelessConnections = AnyVersion,
                MinVersionForMetalCoatedPrism = AnyVersion
            };
        }

        /// <summary>The model named by a <c>SystemInfo.InstrumentType</c>; <see cref="ScannerType.Unknown"/> for any other.</summary>
        public static ScannerType GetScannerType(string instrumentType)
        {
            ScannerType scannerType;
            // Case is ignored, so "blk360" gives BLK360, and null or an unmatched name gives
            // Unknown. Enum.TryParse also accepts a number string and returns that value even when
            // no member has it.
            return Enum.TryParse(instrumentType, true, out scannerType) ? scannerType : ScannerType.Unknown;
        }

        /// <summary>
        /// The properties are settable so Get can fill them in an object initializer. Callers see
        /// the table only as IFeatureTable, with getters alone.
        /// </summary>
        private class FeatureTable : IFeatureTable
        {
            public RangeScanMode MaxRangeMode { get; set; }
            public bool HasRangeMode { get; set; }
            public bool HasSensitivity { get; set; }
            public bool HasQualityOrSensitivitySlider { get; set; }
            public bool HasCustomResolution { get; set; }
            public bool HasResolution0mm8 { get; set; }
            public bool HasResolutionDistanceOption { get; set; }
            public bool HasFiberLaser { get; set; }
            public bool HasOrangeColor { get; set; }
            public bool IsProductionType { get; set; }
            public bool IsEnvironmentalCorrectionSupported { get; set; }
            public bool IsCheckTiltCompensatorSupported { get; set; }
            public bool IsTraverseSupported { get; set; }
            public double LaserWavelengthInNanoMeter { get; set; }
            public bool HasMonitoring { get; set; }
            public bool HasSynchInfo { get; set; }
            public bool HasTransactions { get; set; }
            public bool IsStoreOnRemoteComputerSupported { get; set; }
            public Version MinVersion { get; set; }
            public Version MinVersionForMonitoring { get; set; }
            public Version MinVersionForSynchInfo { get; set; }
            public Version MinVersionForTransactions { get; set; }
            public Version MinVersionForStoreOnRemoteComputer { get; set; }
            public Version MinVersionForEpcRingBoard { get; set; }
            public Version MinVersionForCameraFilterV2 { get; set; }
            public Version MinVersionForCameraNewAdv { get; set; }
            public Version MinVersionForHasWirelessConnections { get; set; }
            public Version MinVersionForMetalCoatedPrism { get; set; }
        }
    }
}
