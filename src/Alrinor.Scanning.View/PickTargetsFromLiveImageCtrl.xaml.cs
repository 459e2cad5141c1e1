/*
 * WPF user control whose only code loads its markup-defined elements at construction.
 */
using System.Windows.Controls;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View
{
    public partial class PickTargetsFromLiveImageCtrl : UserControl
    {
        public PickTargetsFromLiveImageCtrl()
        {
            // Creates the markup elements; skipping it leaves the control empty.
            this.InitializeComponent();
        }
    }
}
