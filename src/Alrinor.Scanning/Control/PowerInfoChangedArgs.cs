using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Carries the power information after a change.
    /// </summary>
    [DataContract]
    public class PowerInfoChangedArgs : EventArgs
    {
        public PowerInfoChangedArgs(PowerInfo powerInfo)
        {
            PowerInfo = powerInfo;
        }

        [DataMember]
        public PowerInfo PowerInfo { get; private set; }
    }
}
