/*
 * WPF user control whose only code is a constructor that loads its markup content.
 */
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace Alrinor.Scanning.View
{
    public partial class ProjectDataCtrl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProjectDataCtrl()
        {
            this.InitializeComponent();
        }
    }
}
