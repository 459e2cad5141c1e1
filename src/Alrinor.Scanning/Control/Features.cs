/*
 * A flat record of feature flags and installed memory, sent across the service boundary as a data
 * contract by GetFeatures. A newly constructed instance reports every flag as false and the memory
 * as zero until they are set.
 */
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// The licensed and built-in features of a scanner, copied from its feature manager.
    /// </summary>
    [DataContract]
    public class Features
    {
        /// <summary>
        /// Deserializing data that lacks a member leaves that flag false; unknown members in
        /// incoming data are ignored.
        /// </summary>
        [DataMember]
        public bool IsCameraSupported { get; set; }

        [DataMember]
        public bool IsExtCameraSupported { get; set; }

        [DataMember]
        public bool IsCompensationSupported { get; set; }

        [DataMember]
        public bool IsMaxRangeSupported { get; set; }

        [DataMember]
        public bool IsFullSpeedSupported { get; set; }

        [DataMember]
        public bool ResectionSetupMethodSupported { get; set; }

        [DataMember]
        public bool SetAzimuthSetMethodSupported { get; set; }

        [DataMember]
        public bool IsPhaseBased { get; set; }

        [DataMember]
        public bool IsCheckAndAdjustSupported { get; set; }

        [DataMember]
        public bool IsApiEnabledSupported { get; set; }

        [DataMember]
        public bool HasFiberLaser { get; set; }

        [DataMember]
        public bool HasCameraFilterV2 { get; set; }

        [DataMember]
        public bool HasCameraBoardNewAdvOrSdram { get; set; }

        [DataMember]
        public bool HasWirelessConnections { get; set; }

        [DataMember]
        public bool HasMetalCoatedPrism { get; set; }

        [DataMember]
        public bool HasBaseboard3 { get; set; }

        [DataMember]
        public bool HasEpcRingBoard { get; set; }

        /// <summary>
        /// The only member that is not a flag: a size in gigabytes, held as a double so fractional
        /// sizes survive.
        /// </summary>
        [DataMember]
        public double TotalPhysicalMemoryInGB { get; set; }
    }
}
