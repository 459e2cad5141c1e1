namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Switch P-device on, off or reset.
    /// </summary>
    public enum PowerSwitch
    {
        /// <summary>
        /// Select HDR camera and switch power state
        /// </summary>
        PowerCamera,

        /// <summary>
        /// Select LiDAR and switch power state.
        /// </summary>
        PowerLidar,

        /// <summary>
        /// Select elevation axis motor - on or off only.
        /// </summary>
        PowerElAxisMotor,

        /// <summary>
        /// Select azimuth axis motor - switch power state.
        /// </summary>
        PowerAzAxisMotor,

        /// <summary>
        /// Select sensor board and switch power state
        /// </summary>
        PowerSensorBoard,

        /// <summary>
        /// Select USB and switch power state
        /// </summary>
        PowerUsbPort,

        /// <summary>
        /// Select WLAN device and switch power state
        /// </summary>
        PowerWlanDevice,

        /// <summary>
        /// Select the whole device and switch the power state.
        /// </summary>
        PowerAll,

        /// <summary>
        /// Reboot the whole device
        /// </summary>
        PowerReboot,

        /// <summary>
        /// Hard reset of the whole device.  0.5 seconds power cycle -- forced.  Added for tracker which can get into a condition where Reboot does not work.
        /// </summary>
        PowerHardReboot
    }
}
