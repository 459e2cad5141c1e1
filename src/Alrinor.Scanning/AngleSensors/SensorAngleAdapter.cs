/*
 * Adapts a hardware sensor to the angle-sensor interface. The laser direction and the two turning
 * speeds are read from the sensor on demand and converted from radians. Each reading is wrapped in
 * a lazy property. Direction and speeds use separate properties with different update intervals.
 */
using System;
using System.Runtime.CompilerServices;
using Alrinor.Scanning;

namespace AngleSensors
{
    internal class SensorAngleAdapter : IAngleSensor
    {
        /// <summary>
        /// Holds azimuth and elevation speed as one pair, so a single GetSpeed call fills both
        /// values.
        /// </summary>
        private LazyProperty<Tuple<AngularVelocity, AngularVelocity>> wiredAngleVelocities;

        /// <summary>
        /// Initializes a new instance of the <see cref="SensorAngleAdapter" /> class.
        /// </summary>
        /// <param name="e">the sensor whose angles and speeds are read</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SensorAngleAdapter(Alrinor.Scanning.Hardware.ISensor e)
        {
            // Built with a zero interval, unlike the 1 ms interval used for the speeds.
            LaserOriDirection = new LazyProperty<OriDirection>(TimeSpan.Zero, _ =>
            {
                double az, el;
                e.GetOriAngle(out az, out el);
                // The sensor reports azimuth and elevation in radians; for example, az = 1.5708
                // becomes a 90° azimuth.
                var laseroridirection = new OriDirection(Angle.FromRadian(az), Angle.FromRadian(el));
                return laseroridirection;
            })
            { Name = nameof(LaserOriDirection) };

            // 1000 Hz means 1 millisecond update
            wiredAngleVelocities = new LazyProperty<Tuple<AngularVelocity, AngularVelocity>>(TimeSpan.FromMilliseconds(1), _ =>
            {
                double velAz, velEl;
                e.GetSpeed(out velAz, out velEl);
                return Tuple.Create(new AngularVelocity(Angle.FromRadian(velAz)), new AngularVelocity(Angle.FromRadian(velEl)));
            });
        }

        public LazyProperty<OriDirection> LaserOriDirection { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set; }
        /// <summary>
        /// Item1 is the azimuth speed from GetSpeed and Item2 is the elevation speed.
        /// </summary>
        public AngularVelocity AzimuthVelocity => wiredAngleVelocities.Value.Item1;
        public AngularVelocity ElevationVelocity => wiredAngleVelocities.Value.Item2;
    }
}
