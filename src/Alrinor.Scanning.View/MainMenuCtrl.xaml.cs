namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Main menu control.
    /// </summary>
    public partial class MainMenuCtrl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MainMenuCtrl"/> class.
        /// </summary>
        public MainMenuCtrl()
        {
            this.InitializeComponent();
        }
    }
}
