namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PickTargetsFromTargetMapCtrl.xaml
    /// </summary>
    public partial class PickTargetsFromtTargetMapCtrl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PickTargetsFromtTargetMapCtrl"/> class.
        /// </summary>
        public PickTargetsFromtTargetMapCtrl()
        {
            this.InitializeComponent();
        }
    }
}
