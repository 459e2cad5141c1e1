namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;
    using System.Windows.Markup;

    using View;
    using Infrastructure;
    using Data;

    /// <summary>
    /// Interaction logic for TaskParameterSimpleModeCtrl.xaml
    /// </summary>
    public partial class TaskParameterSimpleModeCtrl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskParameterSimpleModeCtrl" /> class.
        /// </summary>
        public TaskParameterSimpleModeCtrl()
        {
            this.InitializeComponent();
        }
    }
}
