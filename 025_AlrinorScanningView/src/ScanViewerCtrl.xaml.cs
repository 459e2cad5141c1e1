using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Alrinor.Scanning.Infrastructure;
using Alrinor.Scanning.Resource;
using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.View.Widgets;
using Alrinor.Scanning.ViewModel;
using Alrinor.Scanning.ViewModel.ExtensionMethods;
using Alrinor.Scanning.ViewModel.Support;
using Alrinor.Scanning.ViewModel.Viewers;
using Alrinor.Scanning.ViewModel.Widgets;
using ToggleButton = System.Windows.Controls.Primitives.ToggleButton;

namespace Alrinor.Scanning.View
{
    public partial class ScanViewerCtrl : UserControl
    {
        public ScanViewerCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Because of the button commands the Command CanExecute state will be triggered on click, 
        /// but because of the change, when the button will not be visible anymore (Focus restoration) 
        /// the Focus will be somewhere else 
        /// and the Render for the ScanViewer will not be triggered
        /// </summary>
        private void ButtonClickChage(object sender, RoutedEventArgs e)
        {
            ToolbarGrid.InvalidateVisual();
        }
    }
}
