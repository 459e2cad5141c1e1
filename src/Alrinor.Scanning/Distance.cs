/*
 * Holds a length as a single metre value and offers conversions from millimetres, inches and
 * metres, a feet view, arithmetic, ordering and equality. All of these work on that one stored
 * value. It is a data contract, so that value is all that gets serialized.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Alrinor.Scanning
{
    /// <summary>
    /// A length, stored in metres.
    /// </summary>
    [DataContract]
    public struct Distance : IEquatable<Distance>, IComparable<Distance>
    {
        /// <summary>
        /// These are the exact international definitions, so FromInches(12) gives 0.3048 m and Feet
        /// then reads back 1.
        /// </summary>
        private const double MetersPerInch = 0.0254;
        private const double MetersPerFoot = 0.3048;

        [DataMember]
        private double _meters;

        private Distance(double meters)
        {
            _meters = meters;
        }

        public static Distance Zero
        {
            get { return new Distance(0.0); }
        }

        public double Meters
        {
            get { return _meters; }
        }

        public double Feet
        {
            get { return _meters / MetersPerFoot; }
        }

        public static Distance FromMeters(double meters)
        {
            return new Distance(meters);
        }

        public static Distance FromMilliMeters(double milliMeters)
        {
            // Example: 2500 mm becomes 2.5 m.
            return new Distance(milliMeters / 1000.0);
        }

        public static Distance FromInches(double inches)
        {
            return new Distance(inches * MetersPerInch);
        }

        public static Distance operator +(Distance a, Distance b)
        {
            return new Distance(a._meters + b._meters);
        }

        public static Distance operator -(Distance a)
        {
            return new Distance(-a._meters);
        }

        public static Distance operator *(Distance a, double factor)
        {
            return new Distance(a._meters * factor);
        }

        /// <summary>
        /// This compares the raw doubles, so NaN is unequal to itself here, while Equals uses
        /// double.Equals, which treats two NaN values as equal.
        /// </summary>
        public static bool operator ==(Distance a, Distance b)
        {
            return a._meters == b._meters;
        }

        public static bool operator !=(Distance a, Distance b)
        {
            return a._meters != b._meters;
        }

        public bool Equals(Distance other)
        {
            return _meters.Equals(other._meters);
        }

        public override bool Equals(object obj)
        {
            return obj is Distance && Equals((Distance)obj);
        }

        public override int GetHashCode()
        {
            return _meters.GetHashCode();
        }

        public int CompareTo(Distance other)
        {
            // Orders by metres through double.CompareTo, which sorts NaN before every number.
            return _meters.CompareTo(other._meters);
        }

        public override string ToString()
        {
            // Uses invariant culture and four decimals, so 1.23456 m prints as "1.2346 m".
            return string.Format(CultureInfo.InvariantCulture, "{0:F4} m", _meters);
        }
    }
}
