using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Power options of the scanner.
    /// </summary>
    [DataContract]
    public class PowerOptionConfiguration
    {
        /// <summary>
        /// Whether the base board starts the scanner as soon as power is connected.
        /// </summary>
        [DataMember]
        public bool BaseBoardAutoRun { get; set; }
    }
}
