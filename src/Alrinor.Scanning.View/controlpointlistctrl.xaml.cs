namespace Alrinor.Scanning.View
{
    using System.Windows;
    using System.Windows.Controls;

    using Alrinor.Scanning.Data;
    using Model;
    using Infrastructure;

    /// <summary>
    /// Interaction logic for ControlPointListCtrl.xaml
    /// </summary>
    public partial class ControlPointListCtrl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ControlPointListCtrl" /> class.
        /// </summary>
        public ControlPointListCtrl()
        {
            this.InitializeComponent();
        }

        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // scroll into the selected item
            if (sender is DataGrid dataGrid && dataGrid.SelectedItem != null)
            {
                dataGrid.ScrollIntoView(dataGrid.SelectedItem);
            }
        }
    }
}
