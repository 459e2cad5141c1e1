using System.Diagnostics.CodeAnalysis;

using Alrinor.Scanning.View.Model;

namespace Alrinor.Scanning.View
{
  /// <summary>
  /// Interaction logic for ViewScanWorldCtrl.xaml
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  public partial class ViewScanWorldCtrl
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ViewScanWorldCtrl"/> class.
    /// </summary>
    public ViewScanWorldCtrl()
    {
      this.InitializeComponent();
    }

    private void HandleLoadedEvent(object sender, System.Windows.RoutedEventArgs e)
    {
      // ScrollIntoView once the grid has loaded to ensure that
      // the selected item is visible in the scroll panel.
      var dataGrid = sender as System.Windows.Controls.DataGrid;

      if (dataGrid != null)
      {
        if (dataGrid.SelectedItem != null)
        {
          dataGrid.ScrollIntoView(dataGrid.SelectedItem);
        }
      }
    }
  }
}
