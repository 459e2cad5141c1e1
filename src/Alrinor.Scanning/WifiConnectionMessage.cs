using System;

namespace Alrinor.Scanning
{
    /// <summary>
    /// A command with message for WiFi Monitor
    /// </summary>
    public class WifiConnectionMessage : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WifiConnectionMessage"/> class.
        /// </summary>
        /// <param name="state">The state.</param>
        public WifiConnectionMessage(WifiConnectionState state)
        {
            State = state;
        }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        public WifiConnectionState State { get; private set; }
    }
}
