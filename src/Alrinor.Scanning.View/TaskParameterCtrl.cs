/*
 * Code-behind for a WPF user control; the constructor only runs InitializeComponent to load its
 * markup.
 */
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace Alrinor.Scanning.View
{
    public partial class TaskParameterCtrl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TaskParameterCtrl()
        {
            this.InitializeComponent();
        }
    }
}
