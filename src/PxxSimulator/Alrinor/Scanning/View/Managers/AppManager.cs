/*
 * Declares lifecycle states and a disposable contract for a named component that can start, stop
 * and restart, and that reports each change of its state.
 */
using System;
using Alrinor.Scanning.View;
using System.Diagnostics.CodeAnalysis;

namespace Alrinor.Scanning.View.Managers
{
    public enum AppState
    {
        Idle = 0,
        Starting = 1,
        Running = 2,
        Stopping = 3,
        Stopped = 4
    }

    /// <summary>
    /// Implementers expose the current AppState through State and raise StateChanged when it
    /// changes.
    /// </summary>
    public interface IAppManager: IDisposable
    {
        void Start();
        void Stop();
        void Restart();

        AppState State { get; }
        string Name { get; }
        event EventHandler<AppStateChangedEventArgs> StateChanged;
    }
}
