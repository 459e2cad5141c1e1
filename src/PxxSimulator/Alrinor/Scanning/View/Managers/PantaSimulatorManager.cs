/*
 * Starts and stops a simulator process, tracked through the base manager's State and StateChanged.
 * Start launches an executable named after Name from the application base directory with fixed
 * flags, and keeps the process in AppProcess. Stop asks a running simulator to shut down through a
 * scan control for localhost. If the simulator is still starting, Stop waits on StateChanged and
 * stops it once it runs.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Alrinor.Scanning.View.Managers
{
    /// <summary>
    /// Controls the Panta Scanning Simulator
    /// </summary>
    internal class PantaSimulatorManager : AppManagerBase
    {
        #region Fields
        readonly TraceSource mTraceSource = new TraceSource("SimulatorManager"); 
        #endregion /Fields

        #region Properties
        /// <summary>
        /// Gets the port to connect to
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        protected override int Port
        {
            get { return 10000; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name
        {
            get { return "ServiceHostSimulator"; }
        }
        #endregion /Properties

        #region Functions
        /// <summary>
        /// Starts this instance.
        /// </summary>
        public override void Start()
        {
            // Start does nothing unless the state is Stopped, so repeated calls launch no second
            // process.
            if (State != AppState.Stopped) return;
            string serviceDir = System.AppDomain.CurrentDomain.BaseDirectory;
            string simulatorFile = Path.Combine(serviceDir, Name + ".exe");

            mTraceSource.TraceInformation(@"Starting ServiceHostSimulator {0}", "/hidewindow /nousb");

            AppProcess = SimulatorUtils.StartSimulator(simulatorFile, "/hidewindow /nousb");
        }
        
        /// <summary>
        /// Stops this instance.
        /// </summary>
        public override void Stop()
        {
            switch (State)
            {
                case AppState.Running:
                    Control.IScanControl scanConnector = Control.ScanControlFactory.Create("localhost");

                    State = AppState.Stopping;
                    scanConnector.ShutDown();
                    break;

                // A stop asked for during start-up is deferred, and Stopped or Stopping states
                // fall through without action.
                case AppState.Starting:
                    StateChanged += new EventHandler<AppStateChangedEventArgs>(OnStateChangedWhileStarting);
                    break;
            }
        }
        #endregion /Functions

        #region Events
        private void OnStateChangedWhileStarting(object pantaManager, AppStateChangedEventArgs e)
        {
            // The handler stops the simulator only when the state has reached Running.
            if (State == AppState.Running)
                Stop();

            // The handler unsubscribes on the first change, so a start that ends in any other
            // state drops the deferred stop.
            StateChanged -= new EventHandler<AppStateChangedEventArgs>(OnStateChangedWhileStarting);
        } 
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PantaSimulatorManager" /> class.
        /// </summary>
        public PantaSimulatorManager() { }
        #endregion /Constructors
    }
}
