/*
 * WPF user control whose constructor only loads the control's markup.
 */
using System.Windows.Controls;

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
