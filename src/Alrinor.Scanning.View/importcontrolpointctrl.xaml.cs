/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    public partial class ImportControlPointCtrl : UserControl
    {

        public ImportControlPointCtrl()
        {
            this.InitializeComponent();
        }

    }
}
