/*
 * Constructs the user control by loading its markup through InitializeComponent. The code-behind
 * adds no handlers, fields or other behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.View.Model;

namespace Alrinor.Scanning.View
{
    /// <summary>
    /// Interaction logic for EditControlPointCtrl.xaml
    /// </summary>
    public partial class EditControlPointCtrl : UserControl
    {
        public EditControlPointCtrl()
        {
            InitializeComponent();
        }
    }
}
