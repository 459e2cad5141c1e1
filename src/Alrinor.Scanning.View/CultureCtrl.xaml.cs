using System.Windows.Controls;


namespace Alrinor.Scanning.View
{
    /// <summary>
    /// Interaction logic for CultureCtrl.xaml
    /// </summary>
    public partial class CultureCtrl : UserControl
    {
        public CultureCtrl()
        {
            InitializeComponent();
        }
    }
}
