namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SetAzimuthResultCtrl.xaml
    /// </summary>
    public partial class SetAzimuthResultCtrl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetAzimuthResultCtrl" /> class.
        /// </summary>
        public SetAzimuthResultCtrl()
        {
            this.InitializeComponent();
        }
    }
}
