namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for WakeUpCtrl.xaml
    /// </summary>
    public partial class WakeUpCtrl : UserControl
    {

        public WakeUpCtrl()
        {
            this.InitializeComponent();
        }



    }
}
