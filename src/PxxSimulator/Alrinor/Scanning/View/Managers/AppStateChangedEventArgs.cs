using System;

namespace Alrinor.Scanning.View.Managers
{
    /// <summary>
    /// Provides event arguements, when the state of app is changed
    /// </summary>
    public class AppStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AppStateChangedEventArgs"/> class.
        /// </summary>
        /// <param name="state">The state.</param>
        public AppStateChangedEventArgs(AppState state)
        {
            State = state;
        }

        public AppState State { get;private set; }
        
    }
}
