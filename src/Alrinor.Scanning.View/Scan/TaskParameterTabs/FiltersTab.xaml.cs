namespace Alrinor.Scanning.View.Scan.TaskParameterTabs
{
    using System.Windows.Controls;
    using System.Windows.Markup;

    using View;
    using Infrastructure;
    using Data;

    /// <summary>
    /// Interaction logic for FiltersTab.xaml
    /// </summary>
    public partial class FiltersTab : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FiltersTab" /> class.
        /// </summary>
        public FiltersTab()
        {
            this.InitializeComponent();
        }
    }
}
