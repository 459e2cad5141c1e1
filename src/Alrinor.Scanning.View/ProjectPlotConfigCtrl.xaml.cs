namespace Alrinor.Scanning.View
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ProjectPlotConfigCtrl.xaml
    /// </summary>
    public partial class ProjectPlotConfigCtrl : UserControl
    {
        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectPlotConfigCtrl"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProjectPlotConfigCtrl()
        {
            InitializeComponent();
            
        }
        #endregion constructors

    }
}
