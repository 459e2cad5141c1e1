/*
 * Loads the control's XAML layout and, given a DataGrid sender, scrolls its selected row into
 * view.
 */
using System.Windows.Controls;
using System.Windows;

namespace Alrinor.Scanning.View
{
  /// <summary>
  /// Interaction logic for SystemInfoCtrl.xaml
  /// </summary>
  public partial class SystemInfoCtrl : UserControl
  {
    public SystemInfoCtrl()
    {
      InitializeComponent();
    }

    private void DataGrid_Loaded(object sender, RoutedEventArgs e)
    {
      var d = sender as DataGrid;
      // A non-DataGrid sender or an empty selection leaves the grid's scroll position unchanged.
      if (d != null && d.SelectedItem != null)
      {
        d.ScrollIntoView(d.SelectedItem);
      }
    }
  }
}
