using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Alrinor.Scanning.View.Managers
{
    /// <summary>
    /// Base of the managers that start and stop a program of their own beside this one.
    /// The program counts as running while its port takes connections on this machine; the state is
    /// checked at once and then twice a second, and the first check announces it.
    /// </summary>
    public abstract class AppManagerBase : IAppManager
    {
        private readonly Timer _timer;
        private readonly object _sync = new object();
        private AppState _state;
        private bool _restartPending;
        private bool _announced;

        protected AppManagerBase()
        {
            _state = IsListening() ? AppState.Running : AppState.Stopped;
            _timer = new Timer(c => UpdateState(), null, 500, 500);
        }

        /// <summary>
        /// Gets the port on which the program answers.
        /// </summary>
        protected abstract int Port { get; }

        public abstract string Name { get; }

        /// <summary>
        /// Gets or sets the process started last; a started process is starting until its port answers.
        /// </summary>
        protected Process AppProcess
        {
            get { return _appProcess; }
            set
            {
                _appProcess = value;
                if (value != null)
                {
                    State = AppState.Starting;
                }
            }
        }
        private Process _appProcess;

        public AppState State
        {
            get { return _state; }
            protected set
            {
                lock (_sync)
                {
                    if (_state == value && _announced)
                    {
                        return;
                    }
                    _state = value;
                    _announced = true;
                }
                var handler = StateChanged;
                if (handler != null)
                {
                    handler(this, new AppStateChangedEventArgs(value));
                }
                if (value == AppState.Stopped && _restartPending)
                {
                    _restartPending = false;
                    Start();
                }
            }
        }

        public event EventHandler<AppStateChangedEventArgs> StateChanged;

        public abstract void Start();

        public abstract void Stop();

        /// <summary>
        /// Stops the program and starts it again once it has stopped; starts it when it is not running.
        /// </summary>
        public void Restart()
        {
            if (State == AppState.Stopped)
            {
                Start();
                return;
            }
            _restartPending = true;
            Stop();
        }

        public virtual void Dispose()
        {
            _timer.Dispose();
        }

        private void UpdateState()
        {
            var listening = IsListening();
            var process = AppProcess;
            if (listening)
            {
                if (State != AppState.Stopping)
                {
                    State = AppState.Running;
                }
                return;
            }
            if (State == AppState.Starting && process != null && !process.HasExited)
            {
                return;
            }
            State = AppState.Stopped;
        }

        private bool IsListening()
        {
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, Port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
