/*
 * Holds a three-component vector in the project frame that does not change once built. It is made
 * only through static factories from Cartesian, easting/northing/height or polar values, and it
 * works out its length, horizontal length and direction on demand. Only the three coordinates are
 * data members, so equality, hashing and serialization see only them. The direction kept for a
 * zero-length vector is lost on serialization and by the + and - operators.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

using Alrinor.Scanning.Data;

namespace Alrinor.Scanning
{
    /// <summary>
    /// A vector in the project frame: X = Easting, Y = Northing, Z = Height, in metres. Its direction has the
    /// azimuth counted clockwise from north (+Y) and the elevation up from the horizon.
    /// </summary>
    [DataContract]
    [KnownType(typeof(Coordinate))]
    public class Vector : IEquatable<Vector>
    {
        [DataMember]
        private double _x;
        [DataMember]
        private double _y;
        [DataMember]
        private double _z;
        /// <summary>
        /// Set only by FromDirDist for a zero distance; otherwise it is null and Direction is
        /// computed from the coordinates. It is not a data member, so a deserialized vector has it
        /// null.
        /// </summary>
        private Direction _direction;

        /// <summary>
        /// Protected so derived types can build on it; other code goes through the factories.
        /// </summary>
        protected Vector(double x, double y, double z)
        {
            _x = x;
            _y = y;
            _z = z;
        }

        public static Vector FromXYZ(double x, double y, double z)
        {
            return new Vector(x, y, z);
        }

        public static Vector FromEastingNorthingHeight(double easting, double northing, double height)
        {
            return new Vector(easting, northing, height);
        }

        public static Vector FromAzElDist(double az, double el, double distance)
        {
            var xyz = Mathematics.AngleFunctions.Polar2Cartesian(az, el, distance);
            return new Vector(xyz.Item1, xyz.Item2, xyz.Item3);
        }

        public static Vector FromDirDist(Direction direction, double distance)
        {
            Vector vector = FromAzElDist(direction.Az, direction.El, distance);
            // A zero-length vector has no direction of its own (Atan2(0, 0) gives 0), so the given
            // one is kept. For example, az 1.2 with distance 0 still reports az 1.2.
            vector._direction = distance == 0 ? direction : null;
            return vector;
        }

        public static Vector FromDirDist(Direction direction, Distance distance)
        {
            return FromDirDist(direction, distance.Meters);
        }

        public double X
        {
            get { return _x; }
        }

        public double Y
        {
            get { return _y; }
        }

        public double Z
        {
            get { return _z; }
        }

        public double Easting
        {
            get { return _x; }
        }

        public double Northing
        {
            get { return _y; }
        }

        public double Height
        {
            get { return _z; }
        }

        /// <summary>
        /// The length of the vector.
        /// </summary>
        public double Distance
        {
            get { return Math.Sqrt(_x * _x + _y * _y + _z * _z); }
        }

        public double HorizontalDistance
        {
            get { return Math.Sqrt(_x * _x + _y * _y); }
        }

        public Direction Direction
        {
            // Atan2(x, y) counts clockwise from north: (E 1, N 0) gives π/2, and (E 0, N -1) gives
            // π.
            get { return _direction ?? new Direction(Math.Atan2(_x, _y), Math.Atan2(_z, HorizontalDistance)); }
        }

        /// <summary>
        /// The result is a plain Vector with no kept direction; a null operand throws.
        /// </summary>
        public static Vector operator +(Vector a, Vector b)
        {
            return new Vector(a._x + b._x, a._y + b._y, a._z + b._z);
        }

        public static Vector operator -(Vector a, Vector b)
        {
            return new Vector(a._x - b._x, a._y - b._y, a._z - b._z);
        }

        /// <summary>
        /// Compares coordinates only, so zero vectors with different kept directions are equal.
        /// </summary>
        public bool Equals(Vector other)
        {
            return !ReferenceEquals(other, null) && _x.Equals(other._x) && _y.Equals(other._y) && _z.Equals(other._z);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Vector);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (_x.GetHashCode() * 397 ^ _y.GetHashCode()) * 397 ^ _z.GetHashCode();
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "E:{0:F4} N:{1:F4} H:{2:F4}", _x, _y, _z);
        }
    }
}
