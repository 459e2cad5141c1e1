using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Alrinor.Scanning.View.Infrastructure;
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
