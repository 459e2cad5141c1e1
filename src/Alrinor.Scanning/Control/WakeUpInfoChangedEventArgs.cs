using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Carries the wake-up information after a change.
    /// </summary>
    [DataContract]
    public class WakeUpInfoChangedEventArgs : EventArgs
    {
        public WakeUpInfoChangedEventArgs(WakeUpInfo wakeUpInfo)
        {
            WakeUpInfo = wakeUpInfo;
        }

        [DataMember]
        public WakeUpInfo WakeUpInfo { get; private set; }
    }
}
