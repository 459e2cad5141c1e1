/*
 * WPF user control whose code only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View
{
    public partial class ConfigMenuSimpleModeCtrl : UserControl
    {
        public ConfigMenuSimpleModeCtrl()
        {
            // Builds the elements declared in markup, so they exist before bindings or callers use
            // them.
            this.InitializeComponent();
        }
    }
}
