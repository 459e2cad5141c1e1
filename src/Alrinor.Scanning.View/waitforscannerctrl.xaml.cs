using System.Diagnostics.CodeAnalysis;

namespace Alrinor.Scanning.View
{
  /// <summary>
  /// Interaction logic for WaitForScannerCtrl.xaml
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  public partial class WaitForScannerCtrl
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="WaitForScannerCtrl"/> class.
    /// </summary>
    public WaitForScannerCtrl()
    {
      InitializeComponent();
    }
  }
}
