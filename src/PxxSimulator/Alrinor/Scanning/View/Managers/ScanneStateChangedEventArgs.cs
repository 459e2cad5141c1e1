using System;

using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.View.Managers
{
    /// <summary>
    /// Event arguments for <see cref="AppManagerBase.DeviceStateChanged"/>
    /// </summary>
    public class ScanneStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanneStateChangedEventArgs" /> class.
        /// </summary>
        /// <param name="serialNr"></param>
        /// <param name="state"></param>
        public ScanneStateChangedEventArgs(string serialNr, ScanControlState state)
        {
            State = state;
            SerialNr = serialNr;
        }

        public string SerialNr { get; private set; }

        public ScanControlState State { get; private set; }


    }
}
