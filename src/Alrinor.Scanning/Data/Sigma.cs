/*
 * Holds six standard deviations, three of a position in metres and three of its rotation angles in
 * radians. The values are set once by the constructor, and only Kappa is exposed. ToString prints
 * all six.
 */
using System.Globalization;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Standard deviations of a position (metres) and of its rotation angles (radians).
    /// </summary>
    [DataContract]
    public class Sigma
    {
        /// <summary>
        /// The DataMember attributes sit on the private readonly fields, not on properties, so
        /// these field names are what the serializer writes and reads.
        /// </summary>
        [DataMember]
        private readonly double _easting;
        [DataMember]
        private readonly double _northing;
        [DataMember]
        private readonly double _height;
        [DataMember]
        private readonly double _kappa;
        [DataMember]
        private readonly double _omega;
        [DataMember]
        private readonly double _phi;

        public Sigma(double easting, double northing, double height, double kappa, double omega, double phi)
        {
            _easting = easting;
            _northing = northing;
            _height = height;
            _kappa = kappa;
            _omega = omega;
            _phi = phi;
        }

        public double Kappa
        {
            get { return _kappa; }
        }

        public override string ToString()
        {
            // The invariant culture keeps the decimal separator a dot in any locale. Positions get
            // four decimals, which is 0.1 mm in metres, and angles get six; for example,
            // 0.00012345 rad prints as 0.000123.
            return string.Format(CultureInfo.InvariantCulture, "σE:{0:F4} σN:{1:F4} σH:{2:F4} σκ:{3:F6} σω:{4:F6} σφ:{5:F6}",
                _easting, _northing, _height, _kappa, _omega, _phi);
        }
    }
}
