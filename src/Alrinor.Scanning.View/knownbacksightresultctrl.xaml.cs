/*
 * Code-behind for a WPF user control whose constructor only calls InitializeComponent to build the
 * view declared in XAML.
 */
namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for KnownBacksightResultCtrl.xaml
    /// </summary>
    public partial class KnownBacksightResultCtrl : UserControl
    {
        public KnownBacksightResultCtrl()
        {
            this.InitializeComponent();
        }
    }

}
