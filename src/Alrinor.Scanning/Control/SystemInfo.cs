using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Identity of a scanner: instrument type, serial and equipment numbers, firmware and licence state.
    /// Serialised by the UDP discovery and used by the clients as key of the discovered devices.
    /// </summary>
    [DataContract]
    public class SystemInfo
    {
        [DataMember]
        public string InstrumentType { get; set; }

        [DataMember]
        public string SerialNr { get; set; }

        [DataMember]
        public string EquipmentNr { get; set; }

        [DataMember]
        public string FirmwareNr { get; set; }

        [DataMember]
        public string BuildNr { get; set; }

        [DataMember]
        public DateTime MaintainanceEnd { get; set; }

        [DataMember]
        public string MachineName { get; set; }

        [DataMember]
        public bool DemoModeActive { get; set; }

        [DataMember]
        public bool ProductionModeActive { get; set; }

        [DataMember]
        public string SystemLanguage { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as SystemInfo;
            return other != null &&
                   InstrumentType == other.InstrumentType &&
                   SerialNr == other.SerialNr &&
                   EquipmentNr == other.EquipmentNr &&
                   FirmwareNr == other.FirmwareNr &&
                   MachineName == other.MachineName;
        }

        public override int GetHashCode()
        {
            return (SerialNr ?? string.Empty).GetHashCode() ^ (MachineName ?? string.Empty).GetHashCode();
        }
    }
}
