namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for FaultedCtrl.xaml
    /// </summary>
    public partial class FaultedCtrl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FaultedCtrl" /> class.
        /// </summary>
        public FaultedCtrl()
        {
            this.InitializeComponent();
        }
    }
}
