namespace Alrinor.Scanning.Hardware
{
    /// <summary>
    /// Sensor controller state
    /// </summary>
    /// <remarks> Attention! Order corresponds with the SensorFsmState enum
    /// of FSM6000.dll: The Fsm.SensorCoreControl.GetFSMState ( Int32& dwFSMState )
    /// method returns the current global Fsm state as Int32. This cast is only
    /// possible if the order is the same as in the original enum. </remarks>
    public enum SensorState
    {
        /// <summary>
        /// unknown state
        /// </summary>
        Unknown,

        /// <summary>
        /// a DLL idle state is interpreted as Ready
        /// </summary>
        Ready,

        /// <summary>
        /// high speed scans are in progress
        /// </summary>
        Scanning,

        /// <summary>
        /// all motors are parked
        /// </summary>
        ScanningPaused,

        /// <summary>
        /// az motor parked, el motor spins
        /// </summary>
        ScanningOnlyElevationAxisSpins,

        /// <summary>
        /// error occurred and scanning needs to be aborted 
        /// </summary>
        ScanningFailed,

        /// <summary>
        /// there is a WFD / hardware failure and the module has to be power cycled
        /// </summary>
        WFDFailure,

        /// <summary>
        /// other hardware problem (like missing baseboard) -> sensor needs a reboot
        /// </summary>
        HWFailure,

        /// <summary>
        /// Sensor board mayby not up
        /// </summary>
        InitializationFailure,

        /// <summary>
        /// Prism detection
        /// </summary>
        PrismDetected
    }

    /// <summary>
    /// sensor board status
    /// </summary>
    public enum SB_STATUS
    {
        /// <summary>
        /// ready
        /// </summary>
        SB_READY           = 0,

        /// <summary>
        /// hardware failure
        /// </summary>
        SB_HW_FAILURE      = 1,

        /// <summary>
        /// scan is running
        /// </summary>
        SB_SCANNING        = 2,

        /// <summary>
        /// scan is paused
        /// </summary>
        SB_PAUSE_SCAN      = 3,

        /// <summary>
        /// scan is halted
        /// </summary>
        SB_HALT_SCAN       = 4,

        /// <summary>
        /// scan error occured
        /// </summary>
        SB_SCAN_ERROR      = 5,

        /// <summary>
        /// WFD error occured
        /// </summary>
        SB_WFD_ERROR       = 6,

        /// <summary>
        /// A second prism was detected after start scanning
        /// </summary>
        SB_WFD_PRISM_DETECTED = 7
    }

    public enum ON_OFF_TYPE
    {
        OFF = 0,
        ON  = 1
    }

    /// <summary>
    /// image formats
    /// </summary>
    public enum ImageType
    {
        Raw    = 0,
        Rgb    = 1,
        JpegImage = 2,
        J2K    = 3,
        HdrRaw = 4,
        Jxr    = 5,
        JpegHdrImage = 6,
        TiffHdrImage = 7
    }
}
