using System.Windows;
using System.Windows.Controls;

namespace Alrinor.Scanning.View
{
    /// <summary>
    /// Interaction logic for CaALevelCtrl.xaml
    /// </summary>
    public partial class CaALevelCtrl : UserControl
    {

        public CaALevelCtrl()
        {
            InitializeComponent();
        }


    }
}
