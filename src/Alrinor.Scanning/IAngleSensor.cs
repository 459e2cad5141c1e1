namespace Alrinor.Scanning
{
    public interface IAngleSensor
    {
        /// <summary>
        /// Gets the laser ori direction.
        /// </summary>
        /// <value>The laser ori direction.</value>
        LazyProperty<OriDirection> LaserOriDirection { get; }

        /// <summary>
        /// Gets the del vhz laser azimuth.
        /// </summary>
        /// <value>The del vhz laser azimuth.</value>
        AngularVelocity AzimuthVelocity { get; }

        /// <summary>
        /// Gets the del vhz laser elevation.
        /// </summary>
        /// <value>The del vhz laser elevation.</value>
        AngularVelocity ElevationVelocity { get; }
    }
}
