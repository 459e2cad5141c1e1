namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Benutzersteuerelement, das der Benutzer Projektname und Einstellungen festlegen kann.
    /// </summary>
    public partial class ProjectNameConfigCtrl : UserControl
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectNameConfigCtrl"/> class.
        /// </summary>
        public ProjectNameConfigCtrl()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
