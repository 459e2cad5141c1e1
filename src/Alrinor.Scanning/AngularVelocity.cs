/*
 * Holds a rotation rate as radians per second and converts it to and from Hz. Addition, ratio and
 * ordering all work on the raw value. The default value is a rate of zero.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Alrinor.Scanning
{
    /// <summary>
    /// An angular velocity: the angle turned per second. One Hz is one full turn (2π) per second.
    /// </summary>
    [DataContract]
    public struct AngularVelocity : IEquatable<AngularVelocity>
    {
        private const double TwoPi = 2.0 * Math.PI;

        [DataMember]
        private double _radianPerSecond;

        /// <summary>
        /// The constructor takes the angle turned in one second, so Angle.Pi gives 0.5 Hz.
        /// </summary>
        public AngularVelocity(Angle perSecond)
        {
            _radianPerSecond = perSecond.Radian;
        }

        public double Hz
        {
            get { return _radianPerSecond / TwoPi; }
        }

        public static AngularVelocity FromHz(double hz)
        {
            // Turns are scaled to radians, so FromHz(2) stores 4π rad/s and Hz reads it back as 2,
            // up to rounding.
            return new AngularVelocity(Angle.FromRadian(hz * TwoPi));
        }

        public static AngularVelocity operator +(AngularVelocity a, AngularVelocity b)
        {
            return new AngularVelocity(Angle.FromRadian(a._radianPerSecond + b._radianPerSecond));
        }

        public static double operator /(AngularVelocity a, AngularVelocity b)
        {
            // The result is a plain ratio with no unit; for example, 3 Hz / 1.5 Hz = 2. A zero
            // divisor gives infinity or NaN by double rules rather than throwing.
            return a._radianPerSecond / b._radianPerSecond;
        }

        public static bool operator <(AngularVelocity a, AngularVelocity b)
        {
            return a._radianPerSecond < b._radianPerSecond;
        }

        public static bool operator >(AngularVelocity a, AngularVelocity b)
        {
            return a._radianPerSecond > b._radianPerSecond;
        }

        public bool Equals(AngularVelocity other)
        {
            // This is an exact double comparison that treats two NaNs as equal. The type has no ==
            // operator, so equality goes through Equals.
            return _radianPerSecond.Equals(other._radianPerSecond);
        }

        public override bool Equals(object obj)
        {
            return obj is AngularVelocity && Equals((AngularVelocity)obj);
        }

        public override int GetHashCode()
        {
            return _radianPerSecond.GetHashCode();
        }

        public override string ToString()
        {
            // Hz is printed with three decimals in invariant culture, so π rad/s shows as 0.500
            // Hz.
            return string.Format(CultureInfo.InvariantCulture, "{0:F3} Hz", Hz);
        }
    }
}
