namespace Alrinor.Scanning.View
{
    using System.Windows;
    using System.Windows.Controls;

    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.View.Infrastructure;
    using Alrinor.Scanning.View.Model;

    /// <summary>
    /// Interaction logic for TraverseResultsCtrl.xaml
    /// </summary>
    public partial class TraverseResultsCtrl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TraverseResultsCtrl"/> class.
        /// </summary>
        public TraverseResultsCtrl()
        {
            this.InitializeComponent();
        }
    }
}
