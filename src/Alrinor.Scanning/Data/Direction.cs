/*
 * Stores a direction as radian doubles. Azimuth is fixed at construction, while elevation stays
 * writable through El. The Angle overload converts with Angle.Radian, and ToString converts back
 * with Angle.FromRadian so the text shows Angle's own format.
 */
using System.Globalization;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A direction in the project frame, azimuth and elevation in radians.
    /// </summary>
    [DataContract]
    public class Direction
    {
        [DataMember]
        private readonly double _az;
        /// <summary>
        /// Not readonly, unlike _az, because the El setter changes it after construction.
        /// </summary>
        [DataMember]
        private double _el;

        public Direction(double az, double el)
        {
            _az = az;
            _el = el;
        }

        public Direction(Angle az, Angle el)
            : this(az.Radian, el.Radian)
        {
        }

        public double Az
        {
            get { return _az; }
        }

        public double El
        {
            get { return _el; }
            set { _el = value; }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Az:{0} El:{1}", Angle.FromRadian(_az), Angle.FromRadian(_el));
        }
    }
}
