/*
 * WPF user control with no code beyond a constructor that builds its markup content.
 */
namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;
    using System.Runtime.CompilerServices;

    public partial class SynchStatusCtrl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SynchStatusCtrl()
        {
            this.InitializeComponent();
        }
    }
}
