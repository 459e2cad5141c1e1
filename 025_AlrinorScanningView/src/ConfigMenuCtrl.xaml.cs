using System.Windows.Controls;
using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.ViewModel.Config;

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
