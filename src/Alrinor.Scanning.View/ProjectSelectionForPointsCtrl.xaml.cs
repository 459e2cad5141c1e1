namespace Alrinor.Scanning.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Project selection list view.
    /// </summary>
    public partial class ProjectSelectionForPointsCtrl : UserControl
    {
        #region Construction and Destruction
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectSelectionForPointsCtrl"/> class.
        /// </summary>
        public ProjectSelectionForPointsCtrl()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Callbacks

        /// <summary>
        /// Called when the project list is loaded, scrolls to selected project.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnProjectListLoaded(object sender, RoutedEventArgs e)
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
