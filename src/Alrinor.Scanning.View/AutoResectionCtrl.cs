/*
 * Code-behind for a WPF user control: the constructor builds its markup content, and a Loaded
 * handler scrolls a data grid to its existing selection.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Alrinor.Scanning.View
{
    public partial class AutoResectionCtrl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AutoResectionCtrl()
        {
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void targetList_Loaded(object sender, RoutedEventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;
            // Nothing scrolls when the sender isn't a DataGrid or no row is selected yet.
            if (dataGrid != null && dataGrid.SelectedItem != null)
                dataGrid.ScrollIntoView(dataGrid.SelectedItem);
        }
    }
}
