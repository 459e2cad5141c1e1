using System.Runtime.Serialization;

namespace Alrinor.Scanning.Algorithm.CheckAndAdjust
{
    /// <summary>
    /// A target center measured in one face at one station, recalculated with the parameters check and adjust found.
    /// </summary>
    [DataContract]
    public class CaARecalcTargetCenter
    {
        [DataMember]
        public int StationId { get; set; }

        [DataMember]
        public string TargetName { get; set; }

        [DataMember]
        public SensorVector CenterPoint { get; set; }

        [DataMember]
        public Face Face { get; set; }
    }
}
