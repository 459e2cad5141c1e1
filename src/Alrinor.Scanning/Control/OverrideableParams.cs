namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Defines the ability to override parameters.
    /// </summary>
    public interface IOverrideableParams
    {
        /// <summary>
        /// Overrides a parameter.
        /// </summary>
        /// <param name="parameter">The parameter to change.</param>
        /// <param name="value">The new value.</param>
        void OverrideParameter(OverrideParams parameter, double value);
    }

    /// <summary>
    /// The enum OverrideParams defines the selectable parameters in a certain order.
    /// btw: the GSOF parameter ID's only were assigned by order of appearance in the list.
    /// </summary>
    public enum OverrideParams
    {
        /// <summary>
        /// The azimuthial scanning speed.
        /// </summary>
        OverrideScanningSpeedAz = 1000,
        
        /// <summary>
        /// The elevation scanning speed.
        /// </summary>
        OverrideScanningSpeedEl,
        
        /// <summary>
        /// The mode of operation of the Wide Field Distance measurements.
        /// - 0, on/off. Off ==> the laser will be off all the time.
        /// - 1, Manual mode (Wide Field)
        /// - 2, Auto mode (Pulse Average)
        /// </summary>
        OverrideWFDMode,
        
        /// <summary>
        /// Bypass (1) or use WFD input.
        /// </summary>
        OverrideWFDBypass,
        
        /// <summary>
        /// Temporarily override the azimuth angle of the move to command
        /// </summary>
        OverrideMoveToAz,
        
        /// <summary>
        /// Temporarily override the elevation angle for trigonometric measurements
        /// </summary>
        OverrideTrgAngleEl,
        
        /// <summary>
        /// Override the trigonometric range
        /// </summary>
        OverrideWFDRange,
        
        /// <summary>
        /// Reset any or all temporarily values previously set with Override. Permanently set values will not be reset.
        /// </summary>
        OverrideClearAll,

        /// <summary>
        /// Dumps the firmware image to USB.
        /// </summary>
        OverrideDumpUSB,
        
        /// <summary>
        /// Switch between normal and special scan mode.
        /// </summary>
        OverrideUseScanTest,
        
        /// <summary>
        /// Disables the automatic fan control for testing.
        /// </summary>
        OverrideAutomaticFanControl,
        
        /// <summary>
        /// Sets the fan intensity. This is only valid if automatic fan control is disabled.
        /// </summary>
        OverrideFanIntensity,

        /// <summary>
        /// Allows for disabling of laser/camera safety.
        /// </summary>
        OverrideLaserSafety,

        /// <summary>
        /// Adjust the size of the range filter on P20. Valid range is from 0 to 5.
        /// </summary>
        OverrideTraceFilter,

        /// <summary>
        /// Re-reads kins by the server
        /// </summary>
        OverrideUpdateKinParams,

        /// <summary>
        /// Changes the laser overheat protection upper temperature limit 
        /// </summary>
        OverrideOverheatUpperLimit,

        /// <summary>
        /// Overrideable intensity adjustment value.  Only works in RawScan mode currently.
        /// </summary>
        OverrideIntensityAdjustment,

        /// <summary>
        /// Instructs the P20 to dump GS image to USB.
        /// </summary>
        OverrideDumpImage,

        /// <summary>
        /// Instructs the P20 to log all camera overheat images to USB.
        /// This needs to be reset to 0 after the testrun to speed up the standard operation
        /// </summary>
        OverrideLogVCamHdrImage,
    }
}
