using System.Windows.Controls;

namespace Alrinor.Scanning.View
{
  /// <summary>
  /// Interaction logic for ToolsMenuSimpleModeCtrl.xaml
  /// </summary>
  public partial class ToolsMenuSimpleModeCtrl : UserControl
  {
    public ToolsMenuSimpleModeCtrl()
    {
      InitializeComponent();
    }
  }
}
