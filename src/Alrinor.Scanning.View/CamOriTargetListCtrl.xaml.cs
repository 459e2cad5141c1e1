/*
 * WPF user control code-behind: the constructor builds the markup content, and a grid's Loaded
 * handler makes an already selected row visible.
 */
namespace Alrinor.Scanning.View
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Runtime.CompilerServices;

    public partial class CamOriTargetListCtrl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CamOriTargetListCtrl()
        {
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void targetList_Loaded(object sender, RoutedEventArgs e)
        {
            DataGrid grid = sender as DataGrid;
            // Only a DataGrid sender with a selected item is scrolled; any other case returns
            // without effect.
            if (grid != null && grid.SelectedItem != null)
            {
                grid.ScrollIntoView(grid.SelectedItem);
            }
        }
    }
}
