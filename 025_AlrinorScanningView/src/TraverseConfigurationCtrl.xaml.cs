using System.Windows;
using System.Windows.Controls;
using ModelInfrastructure;
using Alrinor.Scanning.BaseModel;
using Alrinor.Scanning.Model;
using Alrinor.Scanning.Model.Widgets.Attributes;
using Alrinor.Scanning.Resource;
using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.View.Infrastructure.ButtonSelector;
using Alrinor.Scanning.View.Infrastructure.GeneralPurposeParameterControls;
using Alrinor.Scanning.ViewModel;
using Alrinor.Scanning.ViewModel.ExtensionMethods;
using Alrinor.Scanning.ViewModel.Support;
using Alrinor.Scanning.ViewModel.Traverse;
using Alrinor.Scanning.ViewModel.Widgets;

namespace Alrinor.Scanning.View
{
    public partial class TraverseConfigurationCtrl : UserControl
    {
        public TraverseConfigurationCtrl()
        {
            InitializeComponent();
        }
    }
}
