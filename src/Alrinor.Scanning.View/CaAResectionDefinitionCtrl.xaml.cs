namespace Alrinor.Scanning.View
{
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CaAResectionDefinitionCtrl.xaml
    /// </summary>
    public partial class CaAResectionDefinitionCtrl : UserControl
    {
        #region constructors
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CaAResectionDefinitionCtrl()
        {
            InitializeComponent();
        }
        #endregion constructors

        /// <summary>
        /// Handles the Loaded event of the DataGrid control.
        /// Scrolls to the selected point
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            var dataGrid = sender as DataGrid;
            if (dataGrid != null && dataGrid.SelectedItem != null)
            {
                dataGrid.ScrollIntoView(dataGrid.SelectedItem);
            }
        }

    }
}
