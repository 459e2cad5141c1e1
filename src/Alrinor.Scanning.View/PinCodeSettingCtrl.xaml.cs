/*
 * WPF user control with no logic of its own beyond loading its markup in the constructor.
 */
namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;
    using System.Runtime.CompilerServices;

    public partial class PinCodeSettingCtrl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PinCodeSettingCtrl()
        {
            this.InitializeComponent();
        }
    }
}
