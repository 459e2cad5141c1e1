/*
 * Code-behind for the simulated device options view, which only loads its XAML.
 */
using System.Windows.Controls;

namespace Alrinor.Scanning.View
{
    public partial class SimulatedDeviceOptionsDialog : UserControl
    {
        public SimulatedDeviceOptionsDialog()
        {
            InitializeComponent();
        }
    }
}
