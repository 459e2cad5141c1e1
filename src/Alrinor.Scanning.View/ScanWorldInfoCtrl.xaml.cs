using System.Windows.Controls;

namespace Alrinor.Scanning.View
{
  /// <summary>
  /// Interaction logic for ScanWorldInfoCtrl.xaml
  /// </summary>
  public partial class ScanWorldInfoCtrl : UserControl
  {
    public ScanWorldInfoCtrl()
    {
      InitializeComponent();
    }
  }
}
