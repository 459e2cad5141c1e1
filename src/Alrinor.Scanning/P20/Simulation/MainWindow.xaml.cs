/*
 * Hosts the simulator window: the constructor builds the title from the view model's license data
 * and the assembly version, and each button handler forwards to power management or to the
 * sensor's replay-file queue. Every handler casts DataContext to MainWindowVM, so the window only
 * works with that view model type.
 */
using System.Windows;
using System.Reflection;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.ScanControl;
using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning.P20.Simulation
{
    public partial class MainWindow : Window
    {
        public MainWindow(object dataContext)
        {
            InitializeComponent();

            this.DataContext = dataContext;
            var vm = (MainWindowVM)this.DataContext;
            var scannerType = vm.LicenseManager.ScannerType;
            // The firmware number comes from the executing assembly's version, not from the
            // license manager.
            var firmwareVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToFirmwareNrString();
            var serialNr = vm.LicenseManager.SerialNumber;
            this.Title = string.Format("{0} - Version:{1} - Serial#:{2}", scannerType, firmwareVersion, serialNr);
        }

        private void ShutDown(object sender, RoutedEventArgs e)
        {
            var vm = (MainWindowVM)this.DataContext;
            vm.PowerManagement.ShutDown();
        }

        private void Restart(object sender, RoutedEventArgs e)
        {
            var vm = (MainWindowVM)this.DataContext;
            // The license profile is set before the restart is requested, and the window is closed
            // afterwards.
            vm.SetLicenseProfile();
            vm.PowerManagement.Restart();
            this.Close();
        }

        private void ReplayFiles(object sender, RoutedEventArgs e)
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog { Multiselect = true })
            {
                var result = dialog.ShowDialog();

                // Cancelling or closing the dialog queues nothing.
                if (result != System.Windows.Forms.DialogResult.OK)
                    return;

                var vm = (MainWindowVM)this.DataContext;
                // Files are pushed one at a time, in the order FileNames returns them.
                foreach (var fileName in dialog.FileNames)
                    vm.Sensor.PushReplayFile(fileName);
            }
        }

        private void PopOneReplayFile(object sender, RoutedEventArgs e)
        {
            var vm = (MainWindowVM)this.DataContext;
            vm.Sensor.PopOneSimPointCloud();
        }

        private void RemoveAllReplayFiles(object sender, RoutedEventArgs e)
        {
            var vm = (MainWindowVM)this.DataContext;
            vm.Sensor.PopAllReplayFiles();
        }
    }
}
