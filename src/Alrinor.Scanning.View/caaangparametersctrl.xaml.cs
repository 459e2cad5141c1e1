/*
 * Code-behind for a control whose content is defined entirely in XAML; the constructor only builds
 * that content and adds no logic.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Alrinor.Scanning.View
{
  /// <summary>
  /// Interaction logic for CaAAngParametersCtrl.xaml
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  public partial class CaAAngParametersCtrl
  {
    public CaAAngParametersCtrl()
    {
      InitializeComponent();
    }
  }
}
