/*
 * WPF user control whose constructor only builds its markup-defined content through
 * InitializeComponent.
 */
namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;
    using System.Runtime.CompilerServices;

    public partial class CheckExposureCtrl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CheckExposureCtrl()
        {
            this.InitializeComponent();
        }
    }
}
