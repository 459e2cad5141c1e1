using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A kinematic parameter estimated by check and adjust together with its standard deviation.
    /// </summary>
    [DataContract]
    public class CaAKinematicParameterWithQuality : CaAKinematicParameter
    {
        public CaAKinematicParameterWithQuality(CaAKinematicParameter parameter, double standardDeviation)
            : this(parameter.Type, parameter.Value, standardDeviation)
        {
        }

        public CaAKinematicParameterWithQuality(ParameterType type, double value, double standardDeviation)
            : base(type, value)
        {
            this.StandardDeviation = standardDeviation;
        }

        [DataMember]
        public double StandardDeviation { get; private set; }
    }
}
