namespace Alrinor.Scanning.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Benutzersteuerelement, in dem der Benutzer eine Resection definieren kann.
    /// </summary>
    public partial class ResectionDefinitionCtrl : UserControl
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="ResectionDefinitionCtrl"/> class.
        /// </summary>
        public ResectionDefinitionCtrl()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// Called when the target list is loaded, scrolls to selected target.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnTargetListLoaded(object sender, RoutedEventArgs e)
        {
            var grid = sender as DataGrid;
            
            if (grid == null)
            {
                return;
            }

            if (grid.SelectedItem != null)
            {
                grid.ScrollIntoView(grid.SelectedItem);
            }
        }

        #endregion
    }
}
