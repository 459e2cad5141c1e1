using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Alrinor.Scanning.View
{
  /// <summary>
  /// Interaction logic for TargetListTab.xaml
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  public partial class TargetListTab
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TargetListTab"/> class.
    /// </summary>
    public TargetListTab()
    {
      this.InitializeComponent();
    }

    private void HandleLoadedEvent(object sender, RoutedEventArgs e)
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
