/*
 * Code-behind for a WPF user control that adds no logic of its own; the constructor just loads the
 * XAML-defined layout.
 */
namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DefineScanWindowFromLiveImageCtrl.xaml
    /// </summary>
    public partial class DefineScanWindowFromLiveImageCtrl : UserControl
    {
        public DefineScanWindowFromLiveImageCtrl()
        {
            this.InitializeComponent();
        }
    }
}
