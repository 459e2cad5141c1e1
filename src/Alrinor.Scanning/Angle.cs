/*
 * Represents an angle as a single radian value, with conversions from degrees, arc seconds and
 * degree-minute-second, plus arithmetic, comparison and wrapping into a signed or unsigned full
 * turn. Every operator works on the raw value, so no result is wrapped unless SignedCircle or
 * UnsignedCircle is read. The default value is a zero angle.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning
{
    /// <summary>
    /// An angle, stored in radians.
    /// </summary>
    [DataContract]
    public struct Angle : IEquatable<Angle>, IComparable<Angle>
    {
        private const double TwoPi = 2.0 * Math.PI;

        /// <summary>
        /// This is the only serialized state. Degrees are always computed from it, never stored.
        /// </summary>
        [DataMember]
        private double _radian;

        private Angle(double radian)
        {
            _radian = radian;
        }

        public static Angle Zero
        {
            get { return new Angle(0.0); }
        }

        public static Angle Pi
        {
            get { return new Angle(Math.PI); }
        }

        public double Radian
        {
            get { return _radian; }
        }

        public double Degree
        {
            get { return AngleFunctions.Rad2Deg(_radian); }
        }

        /// <summary>
        /// The same direction in the range [-π, π).
        /// </summary>
        public Angle SignedCircle
        {
            get
            {
                // IEEERemainder rounds the quotient to the nearest integer, with ties going to
                // even, so r lies in [-π, π]. The check maps the edge case r = π to -π. For
                // example, π gives π/2π = 0.5, which rounds to 0, so r = π and the result is -π.
                // An input of 3π/2 gives r = -π/2, which is kept.
                double r = Math.IEEERemainder(_radian, TwoPi);
                return new Angle(r >= Math.PI ? r - TwoPi : r);
            }
        }

        /// <summary>
        /// The same direction in the range [0, 2π).
        /// </summary>
        public Angle UnsignedCircle
        {
            get { return new Angle(AngleHelper.ConvertToUnsignedRadian(_radian)); }
        }

        public static Angle FromRadian(double radian)
        {
            return new Angle(radian);
        }

        public static Angle FromDegree(double degree)
        {
            return new Angle(AngleFunctions.Deg2Rad(degree));
        }

        public static Angle FromArcSec(double arcSec)
        {
            // There are 3600 arc seconds in a degree, so FromArcSec(1800) is half a degree.
            return FromDegree(arcSec / 3600.0);
        }

        public static Angle FromDegreeMinSec(double degree, double minute, double second)
        {
            // The three parts are simply added. For example, 10, 30, 36 gives 10 + 0.5 + 0.01 =
            // 10.51°, and -10, 30, 0 gives -9.5°, not -10.5°.
            return FromDegree(degree + minute / 60.0 + second / 3600.0);
        }

        public static Angle operator +(Angle a, Angle b)
        {
            return new Angle(a._radian + b._radian);
        }

        public static Angle operator -(Angle a, Angle b)
        {
            return new Angle(a._radian - b._radian);
        }

        public static Angle operator -(Angle a)
        {
            return new Angle(-a._radian);
        }

        public static Angle operator *(Angle a, double factor)
        {
            return new Angle(a._radian * factor);
        }

        public static Angle operator *(double factor, Angle a)
        {
            return new Angle(a._radian * factor);
        }

        public static Angle operator /(Angle a, double divisor)
        {
            return new Angle(a._radian / divisor);
        }

        public static bool operator ==(Angle a, Angle b)
        {
            // This compares raw radians with double ==, so 0 and 2π are unequal even though they
            // point the same way. NaN never equals itself here, while Equals treats two NaNs as
            // equal.
            return a._radian == b._radian;
        }

        public static bool operator !=(Angle a, Angle b)
        {
            return a._radian != b._radian;
        }

        public static bool operator <(Angle a, Angle b)
        {
            // Ordering also uses the raw value, so 2π > 0 even though both are the same direction.
            return a._radian < b._radian;
        }

        public static bool operator >(Angle a, Angle b)
        {
            return a._radian > b._radian;
        }

        public static bool operator <=(Angle a, Angle b)
        {
            return a._radian <= b._radian;
        }

        public static bool operator >=(Angle a, Angle b)
        {
            return a._radian >= b._radian;
        }

        public bool Equals(Angle other)
        {
            return _radian.Equals(other._radian);
        }

        public override bool Equals(object obj)
        {
            return obj is Angle && Equals((Angle)obj);
        }

        public override int GetHashCode()
        {
            return _radian.GetHashCode();
        }

        public int CompareTo(Angle other)
        {
            // double.CompareTo sorts NaN before every number. This gives a total order that the <
            // and > operators do not.
            return _radian.CompareTo(other._radian);
        }

        public override string ToString()
        {
            // Degrees are shown with five decimals in invariant culture; for example, Pi prints as
            // 180.00000°.
            return string.Format(CultureInfo.InvariantCulture, "{0:F5}°", Degree);
        }
    }
}
