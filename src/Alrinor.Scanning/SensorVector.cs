/*
 * Stores a point as a direction and a distance and works out its Cartesian coordinates on each
 * read. FromXYZ does the reverse with Atan2, and only the direction and the distance are
 * serialized.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Alrinor.Scanning
{
    /// <summary>
    /// A point in the tilt-corrected sensor frame: x = d·cos(el)·sin(az), y = d·cos(el)·cos(az), z = d·sin(el),
    /// distance in metres.
    /// </summary>
    [DataContract]
    public class SensorVector
    {
        [DataMember]
        private readonly SensorDirection _direction;
        [DataMember]
        private readonly double _distance;

        public SensorVector(SensorDirection direction, double distance)
        {
            _direction = direction;
            _distance = distance;
        }

        /// <summary>
        /// Takes the metre value of the Distance, matching the metres that the double constructor
        /// stores.
        /// </summary>
        public SensorVector(SensorDirection direction, Distance distance)
            : this(direction, distance.Meters)
        {
        }

        public static SensorVector FromAzElDist(double az, double el, double distance)
        {
            return new SensorVector(new SensorDirection(az, el), distance);
        }

        public static SensorVector FromXYZ(double x, double y, double z)
        {
            // The horizontal length in the XY plane becomes the adjacent side for the elevation
            // angle and feeds the total distance.
            double horizontal = Math.Sqrt(x * x + y * y);
            // Atan2(x, y) puts azimuth 0 on the +Y axis, matching the X and Y properties. For
            // example, x 1, y 0, z 0 gives azimuth π/2, elevation 0 and distance 1.
            return FromAzElDist(Math.Atan2(x, y), Math.Atan2(z, horizontal), Math.Sqrt(horizontal * horizontal + z * z));
        }

        public SensorDirection Direction
        {
            get { return _direction; }
        }

        public double Distance
        {
            get { return _distance; }
        }

        public double HorizontalDistance
        {
            // Abs keeps the result non-negative when a negative distance, or an elevation beyond
            // ±π/2, makes the product negative.
            get { return Math.Abs(_distance * Math.Cos(_direction.El)); }
        }

        public double X
        {
            get { return _distance * Math.Cos(_direction.El) * Math.Sin(_direction.Az); }
        }

        public double Y
        {
            get { return _distance * Math.Cos(_direction.El) * Math.Cos(_direction.Az); }
        }

        public double Z
        {
            get { return _distance * Math.Sin(_direction.El); }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} Dist:{1:F4}", _direction, _distance);
        }
    }
}
