namespace Alrinor.Scanning.View
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.View.Model;
    /// <summary>
    /// Interaction logic for StatusMenuCtrl.xaml
    /// </summary>
    public partial class StatusMenuCtrl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StatusMenuCtrl" /> class.
        /// </summary>
        public StatusMenuCtrl()
        {
            this.InitializeComponent();
        }
    }
}
