using System;

namespace Alrinor.Scanning
{
    /// <summary>
    /// Generall interface for feature managers.
    /// </summary>
    public interface IFeatureManager
    {
        /// <summary>
        /// Repopulate features after loading a new product feature file.
        /// </summary>
        void ReloadFeatures();

        /// <summary>
        /// Indicates if cameras are supported.
        /// </summary>
        bool IsCameraSupported { get; }
        /// <summary>
        /// Indicates if external cameras are supported.
        /// </summary>
        bool IsExtCameraSupported { get; }
        /// <summary>
        /// Gets the maximum suported range.
        /// </summary>
        float MaxRangeSupported { get; }
        /// <summary>
        /// Indicates if maximum range is supported.
        /// </summary>
        bool IsMaxRangeSupported { get; }
        /// <summary>
        /// Indicates if full speed is supported.
        /// </summary>
        bool IsFullSpeedSupported { get; }
        /// <summary>
        /// Indicates if compensation is supported.
        /// </summary>
        bool IsCompensationSupported { get; }
        /// <summary>
        /// Indicates if all resection setup methods are supported.
        /// </summary>
        bool ResectionSetupMethodSupported { get; }
        /// <summary>
        /// Indicates if setting the azymut is supported.
        /// </summary>
        bool SetAzimuthSetMethodSupported { get; }
        /// <summary>
        /// Indicates if this a phase based instrument.
        /// </summary>
        bool IsPhaseBased { get; }
        /// <summary>
        /// Indicates if we support calibration and adjustment.
        /// </summary>
        bool IsCheckAndAdjustSupported { get; }
        /// <summary>
        /// Indicates if API mode is supported.
        /// </summary>
        bool IsApiEnabledSupported { get; }
        /// <summary>
        /// Indicates if a fiber laser is available.
        /// </summary>
        bool HasFiberLaser { get; }
        /// <summary>
        /// Indicates if we have the new camera filter.
        /// </summary>
        bool HasCameraFilterV2 { get; }
        /// <summary>
        /// Indicates if we have the new SDRAM or advanced SDRAM for the camera board.
        /// </summary>
        bool HasCameraBoardNewAdvOrSdram { get; }
        /// <summary>
        /// Indicates if we have wireless connections.
        /// </summary>
        bool HasWirelessConnections { get; }
        /// <summary>
        /// Indicates if the metal coated prism is used by this product.
        /// </summary>
        bool HasMetalCoatedPrism { get; }
        /// <summary>
        /// Indicates if a product has the recent version of the baseboard.
        /// </summary>
        bool HasBaseboard3 { get; }
        /// <summary>
        /// Indicates if the hardware supports the clamping of the prism.
        /// </summary>
        bool HasEpcRingBoard { get; }
        /// <summary>
        /// Gets the total physical memory of the device in GB.
        /// </summary>
        double TotalPhysicalMemoryInGB { get; }
       
        /// <summary>
        /// Occurs when any of the features change.
        /// </summary>
        event EventHandler FeatureChange;
    }
}
