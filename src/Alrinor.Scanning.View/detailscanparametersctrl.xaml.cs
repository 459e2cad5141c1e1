/*
 * Code-behind for a WPF user control; all content comes from its XAML, which the constructor loads
 * through InitializeComponent.
 */
namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DetailScanParametersCtrl.xaml
    /// </summary>
    public partial class DetailScanParametersCtrl : UserControl
    {
        public DetailScanParametersCtrl()
        {
            this.InitializeComponent();
        }
    }
}
