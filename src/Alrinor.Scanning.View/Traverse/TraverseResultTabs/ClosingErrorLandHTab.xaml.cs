/*
 * WPF tab content control with no logic beyond loading its markup.
 */
using System.Windows.Controls;

namespace Alrinor.Scanning.View.Traverse.TraverseResultTabs
{
    public partial class ClosingErrorLandHTab : UserControl
    {
        public ClosingErrorLandHTab()
        {
            // Creates the markup-defined elements so the tab has visible content.
            InitializeComponent();
        }
    }
}
