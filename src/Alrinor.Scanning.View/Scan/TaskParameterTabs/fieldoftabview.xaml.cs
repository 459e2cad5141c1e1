/*
 * Code-behind for a WPF user control whose constructor only loads the layout declared in its XAML.
 */
namespace Alrinor.Scanning.View.Scan.TaskParameterTabs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for FieldOfViewTab.xaml
    /// </summary>
    public partial class FieldOfViewTab : UserControl
    {

        public FieldOfViewTab()
        {
            this.InitializeComponent();
        }

    }
}
