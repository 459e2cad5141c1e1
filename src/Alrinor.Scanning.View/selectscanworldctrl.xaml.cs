using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Alrinor.Scanning.View
{
  /// <summary>
  /// Interaction logic for SelectScanWorldCtrl.xaml
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  public partial class SelectScanWorldCtrl
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="SelectScanWorldCtrl"/> class.
    /// </summary>
    public SelectScanWorldCtrl()
    {
      this.InitializeComponent();
    }

    private void HandleLoadedEvent(object sender, RoutedEventArgs e)
    {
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
