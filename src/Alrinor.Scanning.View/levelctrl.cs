/*
 * WPF user control whose only code is a constructor that builds its markup content.
 */
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace Alrinor.Scanning.View
{
    public partial class LevelCtrl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LevelCtrl()
        {
            this.InitializeComponent();
        }
    }
}
