using System;

namespace Alrinor.Scanning.View.Managers
{
    /// <summary>
    /// Event arguments for <see cref="AppManagerBase.StorageSettingChanged"/> event
    /// </summary>
    public class StorageSettingEventArgs : EventArgs
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="StorageSettingEventArgs" /> class.
        /// </summary>
        /// <param name="serialNr"></param>
        /// <param name="storeOnRemoteComputer">if set to <c>true</c> the stores on remote computer.</param>
        public StorageSettingEventArgs(string serialNr, bool storeOnRemoteComputer)
        {
            SerialNr = serialNr;
            StoreOnRemoteComputer = storeOnRemoteComputer;
        }

        public string SerialNr { get; private set; }

	    public bool StoreOnRemoteComputer { get; private set; }

	}
}
