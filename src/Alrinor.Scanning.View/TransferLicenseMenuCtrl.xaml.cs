/*
 * Creates the user control by loading its markup in the constructor. The code-behind defines
 * nothing else, so any behaviour must come from elsewhere.
 */
namespace Alrinor.Scanning.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for TransferLicenseMenuCtrl.xaml
    /// </summary>
    public partial class TransferLicenseMenuCtrl : UserControl
    {

        #region Constructor
        public TransferLicenseMenuCtrl()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
