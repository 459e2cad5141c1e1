namespace Alrinor.Scanning.View
{
    using System.Windows;
    using System.Windows.Controls;

    using Infrastructure;
    using Alrinor.Scanning.Data;
    using Model;

    /// <summary>
    /// Interaction logic for TargetResultsCtrl.xaml
    /// </summary>
    public partial class TargetResultsCtrl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TargetResultsCtrl" /> class.
        /// </summary>
        public TargetResultsCtrl()
        {
            this.InitializeComponent();
        }

        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is DataGrid dataGrid && dataGrid.SelectedItem != null)
            {
                dataGrid.ScrollIntoView(dataGrid.SelectedItem);
            }
        }
    }
}
