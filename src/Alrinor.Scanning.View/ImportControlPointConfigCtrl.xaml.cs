/*
 * Code-behind for a WPF user control; the constructor just runs InitializeComponent to build its
 * XAML content.
 */
namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;
    using System.Runtime.CompilerServices;

    public partial class ImportControlPointConfigCtrl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImportControlPointConfigCtrl()
        {
            this.InitializeComponent();
        }
    }
}
