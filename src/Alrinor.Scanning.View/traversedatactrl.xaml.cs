using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Alrinor.Scanning.View
{
  /// <summary>
  /// Interaction logic for TraverseDataCtrl.xaml
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  public partial class TraverseDataCtrl
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TraverseDataCtrl"/> class.
    /// </summary>
    public TraverseDataCtrl()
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
        else if (!dataGrid.Items.IsEmpty)
        {
          dataGrid.SelectedItem = dataGrid.Items[0];
        }
      }
    }
  }
}
