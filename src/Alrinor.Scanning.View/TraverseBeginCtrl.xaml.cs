namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for TraverseBeginCtrl.xaml
    /// </summary>
    public partial class TraverseBeginCtrl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TraverseBeginCtrl" /> class.
        /// </summary>
        public TraverseBeginCtrl()
        {
            this.InitializeComponent();
        }
    }
}
