/*
 * Holds a fixed azimuth and elevation pair in radians. Serialization goes through the two private
 * fields, and ToString formats both as angles with the invariant culture.
 */
using System.Globalization;
using System.Runtime.Serialization;

namespace Alrinor.Scanning
{
    /// <summary>
    /// A direction in the tilt-corrected sensor frame, azimuth and elevation in radians.
    /// </summary>
    [DataContract]
    public class SensorDirection
    {
        /// <summary>
        /// DataMember sits on the read-only fields rather than on properties, so serialization
        /// reads and restores the fields directly.
        /// </summary>
        [DataMember]
        private readonly double _az;
        [DataMember]
        private readonly double _el;

        public SensorDirection(double az, double el)
        {
            _az = az;
            _el = el;
        }

        public double Az
        {
            get { return _az; }
        }

        public double El
        {
            get { return _el; }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Az:{0} El:{1}", Angle.FromRadian(_az), Angle.FromRadian(_el));
        }
    }
}
