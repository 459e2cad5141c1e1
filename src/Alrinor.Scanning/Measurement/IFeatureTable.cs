/*
 * A read-only view that callers query per model to decide which modes, options and firmware-gated
 * features to offer. FeatureTableHelper.Get fills it from the model alone, so the same model
 * always yields the same values.
 */
using System;

namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// What a scanner model offers: its modes, options and the firmware versions that bring them.
    /// <see cref="FeatureTableHelper.Get"/> gives the table of a <see cref="ScannerType"/>.
    /// </summary>
    public interface IFeatureTable
    {
        /// <summary>
        /// RangeScanMode.None when the model has no range mode. HasRangeMode states the same fact
        /// as a flag, so the two must agree.
        /// </summary>
        RangeScanMode MaxRangeMode { get; }

        bool HasRangeMode { get; }

        bool HasSensitivity { get; }

        bool HasQualityOrSensitivitySlider { get; }

        bool HasCustomResolution { get; }

        bool HasResolution0mm8 { get; }

        bool HasResolutionDistanceOption { get; }

        bool HasFiberLaser { get; }

        bool HasOrangeColor { get; }

        bool IsProductionType { get; }

        bool IsEnvironmentalCorrectionSupported { get; }

        bool IsCheckTiltCompensatorSupported { get; }

        bool IsTraverseSupported { get; }

        double LaserWavelengthInNanoMeter { get; }

        bool HasMonitoring { get; }

        bool HasSynchInfo { get; }

        bool HasTransactions { get; }

        bool IsStoreOnRemoteComputerSupported { get; }

        Version MinVersion { get; }

        Version MinVersionForMonitoring { get; }

        Version MinVersionForSynchInfo { get; }

        Version MinVersionForTransactions { get; }

        Version MinVersionForStoreOnRemoteComputer { get; }

        Version MinVersionForEpcRingBoard { get; }

        Version MinVersionForCameraFilterV2 { get; }

        Version MinVersionForCameraNewAdv { get; }

        Version MinVersionForHasWirelessConnections { get; }

        Version MinVersionForMetalCoatedPrism { get; }
    }
}
