/*
 * Builds the user control from its markup through InitializeComponent. It declares no other
 * members or behaviour.
 */
using System.Windows.Controls;
using Alrinor.Scanning.View.Model;

namespace Alrinor.Scanning.View
{
    /// <summary>
    /// Interaction logic for StationSetupCtrl.xaml
    /// </summary>
    public partial class StationSetupCtrl : UserControl
    {

        public StationSetupCtrl()
        {
            InitializeComponent();
        }

    }
}
