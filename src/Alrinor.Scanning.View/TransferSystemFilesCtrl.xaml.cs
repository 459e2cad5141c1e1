namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for TransferSystemFilesCtrl.xaml
    /// </summary>
    public partial class TransferSystemFilesCtrl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TransferSystemFilesCtrl" /> class.
        /// </summary>
        public TransferSystemFilesCtrl()
        {
            this.InitializeComponent();
        }
    }
}
