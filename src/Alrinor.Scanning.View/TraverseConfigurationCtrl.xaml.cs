/*
 * WPF user control whose constructor only builds its markup-defined UI.
 */
using System.Windows;
using System.Windows.Controls;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View
{
    public partial class TraverseConfigurationCtrl : UserControl
    {
        public TraverseConfigurationCtrl()
        {
            // Loads the markup so the named elements and bindings exist before the control is
            // shown.
            InitializeComponent();
        }
    }
}
