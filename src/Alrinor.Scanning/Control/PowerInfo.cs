using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// State of the scanner's power sources: the two battery slots and the external supply.
    /// </summary>
    [DataContract]
    public class PowerInfo
    {
        public PowerInfo(PowerSourceInfo intBattery1, PowerSourceInfo intBattery2, PowerSourceInfo external)
        {
            IntBattery1 = intBattery1;
            IntBattery2 = intBattery2;
            External = external;
        }

        [DataMember]
        public PowerSourceInfo IntBattery1 { get; private set; }

        [DataMember]
        public PowerSourceInfo IntBattery2 { get; private set; }

        [DataMember]
        public PowerSourceInfo External { get; private set; }
    }
}
