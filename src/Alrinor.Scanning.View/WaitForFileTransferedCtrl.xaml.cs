/*
 * Code-behind for a WPF user control; its constructor only calls InitializeComponent to build the
 * markup content.
 */
namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;
    using System.Runtime.CompilerServices;

    public partial class WaitForFileTransferedCtrl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WaitForFileTransferedCtrl()
        {
            this.InitializeComponent();
        }
    }
}
