namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PickVectorFromScanCtrl.xaml
    /// </summary>
    public partial class PickVectorFromScanCtrl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PickVectorFromScanCtrl" /> class.
        /// </summary>
        public PickVectorFromScanCtrl()
        {
            this.InitializeComponent();
        }
    }
}
