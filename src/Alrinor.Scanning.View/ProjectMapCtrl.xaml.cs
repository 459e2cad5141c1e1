/*
 * Code-behind for a WPF user control; construction only calls InitializeComponent to build its
 * XAML content.
 */
namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;
    using System.Runtime.CompilerServices;

    public partial class ProjectMapCtrl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProjectMapCtrl()
        {
            this.InitializeComponent();
        }
    }
}
