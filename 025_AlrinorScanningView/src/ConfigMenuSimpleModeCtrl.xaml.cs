using System.Windows;
using System.Windows.Controls;
using Alrinor.Scanning.Common.GeoCom.Config;
using Alrinor.Scanning.Resource;
using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.ViewModel.Config;
using Alrinor.Scanning.ViewModel.ScanTargets;
using Alrinor.Scanning.ViewModel.Scripting.CommonCommands;

namespace Alrinor.Scanning.View
{
    public partial class ConfigMenuSimpleModeCtrl : UserControl
    {
        public ConfigMenuSimpleModeCtrl()
        {
            this.InitializeComponent();
        }
    }
}
