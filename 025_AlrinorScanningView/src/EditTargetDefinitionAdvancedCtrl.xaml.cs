using System.Windows.Controls;
using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.ViewModel.Actions;
using Alrinor.Scanning.ViewModel.ScanTargets;

namespace Alrinor.Scanning.View
{
    public partial class EditTargetDefinitionAdvancedCtrl : UserControl
    {
        public EditTargetDefinitionAdvancedCtrl()
        {
            InitializeComponent();
        }
    }
}
