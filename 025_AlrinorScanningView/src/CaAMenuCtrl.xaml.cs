using System.Windows.Controls;
using Alrinor.Scanning.View.Widgets;
using Alrinor.Scanning.View.Widgets.WidgetEdit;
using Alrinor.Scanning.ViewModel;

namespace Alrinor.Scanning.View
{
    public partial class CaAMenuCtrl : UserControl
    {
        public CaAMenuCtrl()
        {
            InitializeComponent();
        }
    }
}
