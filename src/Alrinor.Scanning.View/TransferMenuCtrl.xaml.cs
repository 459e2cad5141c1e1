namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for TransferMenuCtrl.xaml
    /// </summary>
    public partial class TransferMenuCtrl : UserControl
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="TransferMenuCtrl"/> class.
        /// </summary>
        public TransferMenuCtrl()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
