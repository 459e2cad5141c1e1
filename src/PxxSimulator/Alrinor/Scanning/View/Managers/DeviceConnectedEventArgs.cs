using System;

using Alrinor.Scanning.View.Model;

namespace Alrinor.Scanning.View.Managers
{
    /// <summary>
    /// Event arguments for <see cref="AppManagerBase.DeviceStateChanged"/>
    /// </summary>
    public class DeviceConnectedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceConnectedEventArgs" /> class.
        /// </summary>
        /// <param name="serialNr"></param>
        public DeviceConnectedEventArgs(string serialNr, IViewContext context, bool connect)
        {
            Context = context;
            SerialNr = serialNr;
            Connect = connect;
        }

        public string SerialNr { get; private set; }

        public IViewContext Context  { get; private set; }

        public bool Connect { get; private set; }



    }
}
