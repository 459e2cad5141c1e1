namespace Alrinor.Scanning.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Benutzersteuerelement, das eine Liste der Traversen anzeigt.
    /// </summary>
    public partial class TraverseListCtrl : UserControl
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="TraverseListCtrl"/> class.
        /// </summary>
        public TraverseListCtrl()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// Called when the traverse list is loaded, scrolls to selected traverse.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnTraverseListLoaded(object sender, RoutedEventArgs e)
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
