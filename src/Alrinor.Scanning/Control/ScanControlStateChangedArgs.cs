using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Carries the new state of the scan control.
    /// </summary>
    [DataContract]
    public class ScanControlStateChangedArgs : EventArgs
    {
        public ScanControlStateChangedArgs(ScanControlState state)
        {
            State = state;
        }

        [DataMember]
        public ScanControlState State { get; private set; }
    }
}
