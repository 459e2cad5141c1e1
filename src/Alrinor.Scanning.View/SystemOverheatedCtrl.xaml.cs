namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SystemOverheated.xaml
    /// </summary>
    public partial class SystemOverheatedCtrl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemOverheatedCtrl" /> class.
        /// </summary>
        public SystemOverheatedCtrl()
        {
            this.InitializeComponent();
        }
    }
}
