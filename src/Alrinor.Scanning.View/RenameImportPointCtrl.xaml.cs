/*
 * Code-behind for a user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Alrinor.Scanning.View
{
  public partial class RenameImportPointCtrl : UserControl
  {
    public RenameImportPointCtrl()
    {
      InitializeComponent();
    }


  }
}
