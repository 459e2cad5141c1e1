/*
 * WPF user control with no logic of its own beyond building its markup-defined elements.
 */
using System.Windows.Controls;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View
{
    public partial class ConfigMenuCtrl : UserControl
    {
        public ConfigMenuCtrl()
        {
            this.InitializeComponent();
        }
    }
}
