namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PickTargetsFromScanCtrl.xaml
    /// </summary>
    public partial class PickTargetsFromScanCtrl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PickTargetsFromScanCtrl"/> class.
        /// </summary>
        public PickTargetsFromScanCtrl()
        {
            this.InitializeComponent();
        }
    }
}
