/*
 * WPF user control whose constructor builds its markup-defined content and holds no other state.
 */
namespace Alrinor.Scanning.View
{
using System.Windows.Controls;
using System.Runtime.CompilerServices;

    public partial class ResectionResultCtrl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ResectionResultCtrl()
        {
            this.InitializeComponent();
        }
    }
}
