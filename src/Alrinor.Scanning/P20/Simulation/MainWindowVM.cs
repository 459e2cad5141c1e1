using System.Diagnostics;

namespace Alrinor.Scanning.P20.Simulation
{
    /// <summary>
    /// The simulator window's view model: the licence manager (window title), the power management
    /// (Restart, Shut down) and the sensor simulator (replay files).
    /// </summary>
    public class MainWindowVM
    {
        private static readonly TraceSource Tracer = new TraceSource("SIMULATOR");

        public MainWindowVM(ILicenseManager licenseManager, IPowerManagement powerManagement, P20SensorSimulator sensor)
        {
            LicenseManager = licenseManager;
            PowerManagement = powerManagement;
            Sensor = sensor;
        }

        public ILicenseManager LicenseManager { get; private set; }

        public IPowerManagement PowerManagement { get; private set; }

        public P20SensorSimulator Sensor { get; private set; }

        /// <summary>
        /// Called before a restart. The simulated scanner has one licence profile, its base board's
        /// type and serial number with the keys the licence manager accepted, and keeps it.
        /// </summary>
        public void SetLicenseProfile()
        {
            Tracer.TraceInformation("Licence profile: {0} #{1}, {2} licence key(s)", LicenseManager.ScannerType, LicenseManager.SerialNumber, LicenseManager.GetLicenceKeys().Count);
        }
    }
}
