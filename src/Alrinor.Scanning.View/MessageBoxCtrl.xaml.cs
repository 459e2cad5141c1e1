namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Benutzersteuerelement, das einen Meldungsdialog enthält.
    /// </summary>
    public partial class MessageBoxCtrl : UserControl
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBoxCtrl"/> class.
        /// </summary>
        public MessageBoxCtrl()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
