using System;
using System.Diagnostics;
using System.IO;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Managers
{
    /// <summary>
    /// Starts and stops the storage server (StorageService.exe beside this program), which keeps the
    /// scans of the scanners that store on this computer.
    /// </summary>
    public sealed class StorageServerManager : AppManagerBase
    {
        private readonly TraceSource _traceSource = new TraceSource("Simulator");

        protected override int Port
        {
            get { return StorageServiceFactory.Port; }
        }

        public override string Name
        {
            get { return "StorageService"; }
        }

        public override void Start()
        {
            if (State != AppState.Stopped) return;
            string serviceFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Name + ".exe");

            _traceSource.TraceInformation("Starting {0}", serviceFile);

            AppProcess = SimulatorUtils.StartSimulator(serviceFile, string.Empty);
        }

        public override void Stop()
        {
            switch (State)
            {
                case AppState.Running:
                    State = AppState.Stopping;
                    // the service may close its host before its answer is sent: the port that no longer listens tells that it stopped
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        try
                        {
                            StorageServiceFactory.Create("localhost").ShutDown();
                        }
                        catch (Exception ex)
                        {
                            _traceSource.TraceInformation("ShutDown: {0}", ex.Message);
                        }
                    });
                    break;

                case AppState.Starting:
                    StateChanged += OnStateChangedWhileStarting;
                    break;
            }
        }

        private void OnStateChangedWhileStarting(object sender, AppStateChangedEventArgs e)
        {
            if (e.State == AppState.Starting) return;
            StateChanged -= OnStateChangedWhileStarting;
            if (e.State == AppState.Running)
                Stop();
        }
    }
}
