/*
 * Code-behind for a WPF user control; the constructor only loads its XAML-defined content via
 * InitializeComponent.
 */
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace Alrinor.Scanning.View.Scan.TaskParameterTabs
{
    public partial class ImageCtrlTab : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageCtrlTab()
        {
            this.InitializeComponent();
        }
    }
}
