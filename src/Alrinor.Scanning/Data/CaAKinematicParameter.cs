/*
 * Defines one check and adjust kinematic parameter as a pair of type and value, serialized by data
 * contract. Both properties have private setters, so only construction or deserialization sets
 * them. KnownType lets the serializer accept the subclass that adds a standard deviation wherever
 * this base type is declared.
 */
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// One kinematic parameter set or estimated by check and adjust.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CaAKinematicParameterWithQuality))]
    public class CaAKinematicParameter
    {
        /// <summary>
        /// The parameters check and adjust knows.
        /// </summary>
        [DataContract]
        public enum ParameterType
        {
            /// <summary>
            /// Without an explicit value each member is serialized by its name, so renaming a
            /// member changes what stored data must contain.
            /// </summary>
            [EnumMember]
            Lam1UserAtBaseTemperature,

            [EnumMember]
            Lam2UserAtBaseTemperature,

            [EnumMember]
            MuUserAtBaseTemperature,

            [EnumMember]
            EpsUserAtBaseTemperature,

            [EnumMember]
            DelElUserAtBaseTemperature,

            [EnumMember]
            RngOffUserAtBaseTemperature,

            /// <summary>
            /// Spelled in lower camel case unlike the other members; Name returns this spelling
            /// unchanged.
            /// </summary>
            [EnumMember]
            rngScale,

            [EnumMember]
            TiltLongitudinalIndex,

            [EnumMember]
            TiltTransversalIndex,

            [EnumMember]
            HZero,

            [EnumMember]
            VZero,

            [EnumMember]
            Th,

            [EnumMember]
            Tv,

            [EnumMember]
            Tt,

            [EnumMember]
            GeoOffset,

            [EnumMember]
            C1,

            [EnumMember]
            C2,

            [EnumMember]
            CorrectionQuantityRange,

            [EnumMember]
            ReadOnlyRange
        }

        /// <summary>
        /// Nothing is checked here; any value is accepted for any type.
        /// </summary>
        public CaAKinematicParameter(ParameterType type, double value)
        {
            this.Type = type;
            this.Value = value;
        }

        [DataMember]
        public ParameterType Type { get; private set; }

        [DataMember]
        public double Value { get; private set; }

        /// <summary>
        /// Gets the name of the parameter, as the reports print it.
        /// </summary>
        public string Name
        {
            // Enum ToString gives the member name, e.g. "Lam1UserAtBaseTemperature"; for a value
            // outside the enum it gives the number instead.
            get { return this.Type.ToString(); }
        }
    }
}
