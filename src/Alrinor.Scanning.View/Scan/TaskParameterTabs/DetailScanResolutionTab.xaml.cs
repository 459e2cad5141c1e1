/*
 * WPF tab content control whose code only loads its markup.
 */
using System.Windows.Controls;

namespace Alrinor.Scanning.View.Scan.TaskParameterTabs
{
    public partial class DetailScanResolutionTab : UserControl
    {
        public DetailScanResolutionTab()
        {
            // Builds the tab's elements from markup during construction.
            this.InitializeComponent();
        }
    }
}
