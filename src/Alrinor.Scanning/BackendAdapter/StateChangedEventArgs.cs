/*
 * Carries the scanner state passed to its constructor; code outside the class can read the state
 * but cannot replace it.
 */
using System;
using Alrinor.Scanning.ScannerAPI.Control;

namespace Alrinor.Scanning.BackendAdapter
{
    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(ScannerState stateChanged)
        {
            this.ScannerState = stateChanged;
        }

        public ScannerState ScannerState { get; private set; }
    }
}
