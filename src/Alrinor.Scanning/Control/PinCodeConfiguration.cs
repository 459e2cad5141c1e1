using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// PIN lock of the scanner: the PIN, the inactivity timeout in minutes and the wrong entries left
    /// before the scanner locks and asks for an unlocking key.
    /// </summary>
    [DataContract]
    public class PinCodeConfiguration
    {
        /// <summary>
        /// Consecutive wrong PIN entries allowed before the scanner locks.
        /// </summary>
        public const int MaximumAttempts = 5;

        public PinCodeConfiguration()
        {
            PinCode = string.Empty;
            RemainingAttempts = MaximumAttempts;
        }

        [DataMember]
        public bool Active { get; set; }

        [DataMember]
        public string PinCode { get; set; }

        /// <summary>
        /// Inactivity timeout in minutes; 0 means none.
        /// </summary>
        [DataMember]
        public int Timeout { get; set; }

        [DataMember]
        public int RemainingAttempts { get; set; }

        public PinCodeConfiguration Clone()
        {
            return (PinCodeConfiguration)MemberwiseClone();
        }

        /// <summary>
        /// Checks an entered PIN. A right PIN restores the attempts while some are left; a wrong one uses one up.
        /// </summary>
        public bool Validate(string pinCode)
        {
            if (RemainingAttempts <= 0)
            {
                return false;
            }
            if (pinCode == PinCode)
            {
                RemainingAttempts = MaximumAttempts;
                return true;
            }
            RemainingAttempts--;
            return false;
        }
    }
}
