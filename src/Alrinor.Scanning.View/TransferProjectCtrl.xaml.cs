using System.Windows.Controls;

namespace Alrinor.Scanning.View
{
  /// <summary>
  /// Interaction logic for TransferProjectCtrl.xaml
  /// </summary>
  public partial class TransferProjectCtrl : UserControl {
    public TransferProjectCtrl()
    {
      InitializeComponent();
    }
  }
}
