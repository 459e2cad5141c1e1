namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ScaleFactorCtrl.xaml
    /// </summary>
    public partial class ScaleFactorCtrl : UserControl
    {
        public ScaleFactorCtrl()
        {
            this.InitializeComponent();
        }

    }
}
