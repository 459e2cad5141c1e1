namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Benutzersteuerelement für die Konfiguration der Stationierung.
    /// </summary>
    public partial class SetupConfigurationCtrl : UserControl
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="SetupConfigurationCtrl"/> class.
        /// </summary>
        public SetupConfigurationCtrl()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
