using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Alrinor.Scanning.View
{
  /// <summary>
  /// Interaction logic for EditTraverseStationDataCtrl.xaml
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  public partial class EditTraverseStationDataCtrl
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="EditTraverseStationDataCtrl"/> class.
    /// </summary>
    public EditTraverseStationDataCtrl()
    {
      InitializeComponent();
    }
  }
}
