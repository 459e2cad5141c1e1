/*
 * Immutable exterior orientation of a camera: the projection centre as easting, northing and
 * height, plus the rotation angles omega, phi and kappa in radians. The constructor sets all six
 * values once, and getters only read them back. The private readonly fields carry [DataMember], so
 * the data contract serializer persists them directly.
 */
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The exterior orientation of a camera: projection centre and the rotation angles ω, φ, κ (radians).
    /// </summary>
    [DataContract]
    public class ExteriorOrientation
    {
        [DataMember]
        private readonly double _locationEasting;
        [DataMember]
        private readonly double _locationNorthing;
        [DataMember]
        private readonly double _locationHeight;
        [DataMember]
        private readonly double _rotationOmega;
        [DataMember]
        private readonly double _rotationPhi;
        [DataMember]
        private readonly double _rotationKappa;

        /// <summary>
        /// Location comes first, then the rotations; all six parameters are double, so swapped
        /// arguments still compile and callers must keep this order.
        /// </summary>
        public ExteriorOrientation(double locationEasting, double locationNorthing, double locationHeight,
            double rotationOmega, double rotationPhi, double rotationKappa)
        {
            _locationEasting = locationEasting;
            _locationNorthing = locationNorthing;
            _locationHeight = locationHeight;
            _rotationOmega = rotationOmega;
            _rotationPhi = rotationPhi;
            _rotationKappa = rotationKappa;
        }

        public double LocationEasting
        {
            get { return _locationEasting; }
        }

        public double LocationNorthing
        {
            get { return _locationNorthing; }
        }

        public double LocationHeight
        {
            get { return _locationHeight; }
        }

        /// <summary>
        /// Only the angles are stored; this class builds no rotation matrix from them.
        /// </summary>
        public double RotationOmega
        {
            get { return _rotationOmega; }
        }

        public double RotationPhi
        {
            get { return _rotationPhi; }
        }

        public double RotationKappa
        {
            get { return _rotationKappa; }
        }
    }
}
