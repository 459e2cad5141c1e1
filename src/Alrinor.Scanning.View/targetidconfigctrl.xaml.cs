namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for TargetIdConfigCtrl.xaml
    /// </summary>
    public partial class TargetIdConfigCtrl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TargetIdConfigCtrl" /> class.
        /// </summary>
        public TargetIdConfigCtrl()
        {
            this.InitializeComponent();
        }
    }
}
