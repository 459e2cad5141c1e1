using System;

namespace Alrinor.Scanning.View.Managers
{
    /// <summary>
    /// Keeps the simulated scanner (ServiceHostSimulator.exe beside this program) running while the
    /// simulator option is on. The scanner's licence decides which instrument it simulates, so after a
    /// new licence key was sent to it, it is restarted to take it up.
    /// </summary>
    internal sealed class SimulatorLicenseManager : IDisposable
    {
        private readonly PantaSimulatorManager _simulatorManager = new PantaSimulatorManager();

        /// <summary>
        /// Starts the simulated scanner, or restarts it when it runs.
        /// </summary>
        public void Restart()
        {
            _simulatorManager.Restart();
        }

        /// <summary>
        /// Stops the simulated scanner.
        /// </summary>
        public void Stop()
        {
            _simulatorManager.Stop();
        }

        public void Dispose()
        {
            _simulatorManager.Dispose();
        }
    }
}
