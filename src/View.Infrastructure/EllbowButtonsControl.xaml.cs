/*
 * Shows an empty user control; its constructor only loads the XAML, which declares no content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Alrinor.Scanning.View.Infrastructure
{
    /// <summary>
    /// Interaction logic for EllbowButtonsControl.xaml
    /// </summary>
    public partial class EllbowButtonsControl : UserControl
    {
        public EllbowButtonsControl()
        {
            InitializeComponent();
        }
    }
}
