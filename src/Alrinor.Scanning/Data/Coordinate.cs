/*
 * Holds an immutable project-frame position together with its origin, accuracy, name and code.
 * Only the setup-calculation flag can change after creation. The constructor is private, so
 * instances come from the two factories: FromEastingNorthingHeight takes every value, while
 * FromXYZ puts x, y and z into the easting, northing and height slots of the Vector base and
 * leaves name and code empty. The private readonly fields carry [DataMember], so the data contract
 * serializer writes and restores them without public setters.
 */
using System.Globalization;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A position in the project frame with its origin and accuracy.
    /// </summary>
    [DataContract]
    public class Coordinate : Vector
    {
        [DataMember]
        private readonly CoordinateType _type;
        [DataMember]
        private readonly Sigma _sigma;
        [DataMember]
        private readonly string _name;
        [DataMember]
        private readonly string _code;

        private Coordinate(CoordinateType type, double easting, double northing, double height, Sigma sigma, string name, string code)
            : base(easting, northing, height)
        {
            _type = type;
            _sigma = sigma;
            _name = name;
            _code = code;
        }

        public static Coordinate FromEastingNorthingHeight(CoordinateType type, double easting, double northing, double height, Sigma sigma, string name, string code)
        {
            return new Coordinate(type, easting, northing, height, sigma, name, code);
        }

        public static Coordinate FromXYZ(CoordinateType type, double x, double y, double z, Sigma sigma)
        {
            // Name and code become empty strings, not null, so callers reading Name get no null
            // from this path.
            return new Coordinate(type, x, y, z, sigma, string.Empty, string.Empty);
        }

        public CoordinateType Type
        {
            get { return _type; }
        }

        public Sigma Sigma
        {
            get { return _sigma; }
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Whether this coordinate took part in the calculation of the setup.
        /// </summary>
        [DataMember]
        public bool IsUsedForSetupCalculation { get; set; }

        public override string ToString()
        {
            // Appends the origin to the base text, for example the Vector text followed by "
            // (ControlPoint)"; the invariant culture keeps the number format the same on every
            // machine locale.
            return string.Format(CultureInfo.InvariantCulture, "{0} ({1})", base.ToString(), _type);
        }
    }
}
