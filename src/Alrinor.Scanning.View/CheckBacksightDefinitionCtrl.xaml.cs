using System.Windows.Controls;

namespace Alrinor.Scanning.View
{
  /// <summary>
  /// Interaction logic for CheckBacksightDefinitionCtrl.xaml
  /// </summary>
  public partial class CheckBacksightDefinitionCtrl : UserControl
  {
    public CheckBacksightDefinitionCtrl()
    {
      InitializeComponent();
    }
  }
}
