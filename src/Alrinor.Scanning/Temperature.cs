/*
 * Wraps a Celsius value in a struct that is created only through FromCelsius or subtraction.
 * Equality and hashing compare the raw double, and subtracting two temperatures yields another
 * Temperature, so 25 minus 20 gives 5 °C.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Alrinor.Scanning
{
    /// <summary>
    /// A temperature, stored in degrees Celsius. The difference of two temperatures is a temperature in Celsius degrees.
    /// </summary>
    [DataContract]
    public struct Temperature : IEquatable<Temperature>
    {
        /// <summary>
        /// A default Temperature holds 0 °C, because the struct's default value skips the private
        /// constructor.
        /// </summary>
        [DataMember]
        private double _celsius;

        private Temperature(double celsius)
        {
            _celsius = celsius;
        }

        public double Celsius
        {
            get { return _celsius; }
        }

        public static Temperature FromCelsius(double celsius)
        {
            return new Temperature(celsius);
        }

        public static Temperature operator -(Temperature a, Temperature b)
        {
            return new Temperature(a._celsius - b._celsius);
        }

        /// <summary>
        /// The operators use double ==, but Equals uses double.Equals, so two NaN values are
        /// unequal here yet equal under Equals and GetHashCode.
        /// </summary>
        public static bool operator ==(Temperature a, Temperature b)
        {
            return a._celsius == b._celsius;
        }

        public static bool operator !=(Temperature a, Temperature b)
        {
            return a._celsius != b._celsius;
        }

        public bool Equals(Temperature other)
        {
            return _celsius.Equals(other._celsius);
        }

        public override bool Equals(object obj)
        {
            return obj is Temperature && Equals((Temperature)obj);
        }

        public override int GetHashCode()
        {
            return _celsius.GetHashCode();
        }

        public override string ToString()
        {
            // F2 with the invariant culture rounds to two decimal places, so 21.456 prints as
            // 21.46 °C.
            return string.Format(CultureInfo.InvariantCulture, "{0:F2} °C", _celsius);
        }
    }
}
