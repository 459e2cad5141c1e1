namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for UnitCtrl.xaml
    /// </summary>
    public partial class UnitCtrl : UserControl
    {

        public UnitCtrl()
        {
            this.InitializeComponent();
        }
    }
}
