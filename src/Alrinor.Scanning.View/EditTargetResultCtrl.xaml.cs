namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EditTargetResultCtrl.xaml
    /// </summary>
    public partial class EditTargetResultCtrl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditTargetResultCtrl" /> class.
        /// </summary>
        public EditTargetResultCtrl()
        {
            this.InitializeComponent();
        }
    }
}
