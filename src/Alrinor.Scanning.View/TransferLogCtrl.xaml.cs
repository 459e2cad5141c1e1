/*
 * WPF user control whose constructor builds its XAML-defined content and adds no further logic.
 */
namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;
    using System.Runtime.CompilerServices;

    public partial class TransferLogCtrl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransferLogCtrl()
        {
            this.InitializeComponent();
        }
    }
}
