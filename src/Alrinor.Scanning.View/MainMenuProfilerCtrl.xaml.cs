/*
 * Initializes the user control from its markup and adds nothing else. No handlers, fields or state
 * are declared in this code.
 */
using System.Windows;
using System.Windows.Controls;
using Alrinor.Scanning.View;
using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.View.Model;


namespace Alrinor.Scanning.View
{
    public partial class MainMenuProfilerCtrl : UserControl
    {

        #region Constructor

        public MainMenuProfilerCtrl()
        {
            this.InitializeComponent();
        }
        #endregion

    }
}
