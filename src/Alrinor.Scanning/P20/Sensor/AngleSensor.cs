/*
 * Wraps an ISensor so that the laser direction and the two axis speeds are fetched from the board
 * on demand through LazyProperty instances built in the constructor. Both speeds come from one
 * GetSpeed call stored as a single tuple, so the two velocity getters share one board read while
 * it is kept.
 */
using System;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.P20.Sensor
{
    /// <summary>
    /// The laser direction and the turning speeds of both axes, read from the sensor board (radians)
    /// when asked; speeds are kept for 1 ms.
    /// </summary>
    public class AngleSensor : IAngleSensor
    {
        private readonly LazyProperty<Tuple<AngularVelocity, AngularVelocity>> _velocities;

        public AngleSensor(ISensor sensor)
        {
            LaserOriDirection = new LazyProperty<OriDirection>(TimeSpan.Zero, _ =>
            {
                double az, el;
                // The board hands back azimuth and elevation in radians through out parameters,
                // and both go into one OriDirection.
                sensor.GetOriAngle(out az, out el);
                return new OriDirection(Angle.FromRadian(az), Angle.FromRadian(el));
            }) { Name = "LaserOriDirection" };

            // Both axes are cached together, so reading AzimuthVelocity and then ElevationVelocity
            // within the keep time gives a consistent pair from the same board read.
            _velocities = new LazyProperty<Tuple<AngularVelocity, AngularVelocity>>(TimeSpan.FromMilliseconds(1), _ =>
            {
                double az, el;
                sensor.GetSpeed(out az, out el);
                return Tuple.Create(new AngularVelocity(Angle.FromRadian(az)), new AngularVelocity(Angle.FromRadian(el)));
            });
        }

        public LazyProperty<OriDirection> LaserOriDirection { get; private set; }

        public AngularVelocity AzimuthVelocity
        {
            // Item1 is azimuth and Item2 elevation, in the order GetSpeed fills its out
            // parameters.
            get { return _velocities.Value.Item1; }
        }

        public AngularVelocity ElevationVelocity
        {
            get { return _velocities.Value.Item2; }
        }
    }
}
