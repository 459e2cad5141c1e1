namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Temperature sensors on P-device
    /// </summary>
    public enum TemperatureSensorTypes
    {
        /// <summary>
        /// Temperature of angle sensor - taken from an LDC
        /// </summary>
        TempSensAngle,

        /// <summary>
        /// Temperature of inclination sensor - taken from an LDC
        /// </summary>
        TempSensInclination,

        /// <summary>
        /// LIDAR temperature - taken from LDC
        /// </summary>
        TempSensLidar,

        /// <summary>
        /// Baseboard temp - taken from sensorboard 
        /// </summary>
        TempSensBaseboard,

        /// <summary>
        /// Turntable temp - taken from turntable LDC
        /// </summary>
        TempSensTurret,
        LaserUnit,
        TriggerBoard,
        SensorBoard,
        Auxiliary,
        Diode
    }
}
