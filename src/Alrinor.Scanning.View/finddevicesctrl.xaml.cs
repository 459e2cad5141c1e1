namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for FindDevicesCtrl.xaml
    /// </summary>
    public partial class FindDevicesCtrl : UserControl
    {

        public FindDevicesCtrl()
        {

            this.InitializeComponent();
        }
    }
}
