using System.Diagnostics.CodeAnalysis;

namespace Alrinor.Scanning.View
{
  /// <summary>
  /// Interaction logic for SettingsCtrl.xaml
  /// </summary>
  [SuppressMessage("Microsoft.MaintainabilityRules", "SA1118:ParameterMustNotSpanMultipleLines", Justification = "Auto code gen."),
  SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  public partial class SettingsCtrl
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="SettingsCtrl"/> class.
    /// </summary>
    public SettingsCtrl()
    {
      InitializeComponent();
    }
  }
}
