using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Result of a resection: station coordinate and the rotation angles (radians).
    /// </summary>
    [DataContract]
    public class CalcResectionResult
    {
        [DataMember]
        public Coordinate Coordinate { get; set; }

        [DataMember]
        public double Omega { get; set; }

        [DataMember]
        public double Phi { get; set; }

        [DataMember]
        public double Kappa { get; set; }
    }
}
