using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Bluetooth settings and state of the scanner.
    /// </summary>
    [DataContract]
    public class BluetoothConfiguration
    {
        [DataMember]
        public BluetoothSwitch BluetoothSwitch { get; set; }

        [DataMember]
        public BluetoothState State { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
