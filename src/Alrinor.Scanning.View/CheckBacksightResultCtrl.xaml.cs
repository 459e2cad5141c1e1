namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Benutzersteuerelement, das das Ergebnis eines Backsight-Checks anzeigt.
    /// </summary>
    public partial class CheckBacksightResultCtrl : UserControl
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckBacksightResultCtrl"/> class.
        /// </summary>
        public CheckBacksightResultCtrl()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
