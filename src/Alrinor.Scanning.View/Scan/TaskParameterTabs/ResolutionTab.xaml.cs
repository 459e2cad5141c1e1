namespace Alrinor.Scanning.View.Scan.TaskParameterTabs
{
    using System.Runtime.CompilerServices;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ResolutionTab.xaml
    /// </summary>
    public partial class ResolutionTab : UserControl
    {
        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ResolutionTab"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ResolutionTab()
        {
            InitializeComponent();
        }
        #endregion constructors
    }
}
