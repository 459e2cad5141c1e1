using System.Windows.Controls;
using Alrinor.Scanning.Resource;
using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.ViewModel.Widgets;

namespace Alrinor.Scanning.View
{
    public partial class DefineFieldOfViewOfCameraCtrl : UserControl
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DefineFieldOfViewOfCameraCtrl()
        {
            this.InitializeComponent();
        }
    }
}
