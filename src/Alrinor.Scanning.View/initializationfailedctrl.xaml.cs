/*
 * Code-behind for a WPF user control with no behavior beyond loading the layout its XAML markup
 * declares on construction.
 */
namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for InitializationFailedCtrl.xaml
    /// </summary>
    public partial class InitializationFailedCtrl : UserControl
    {

        public InitializationFailedCtrl()
        {
            this.InitializeComponent();
        }


    }
}
