/*
 * Loads the user control's markup-defined content in the constructor. Apart from that single
 * InitializeComponent call, the code-behind has no logic.
 */
using System.Windows;
using System.Windows.Controls;


namespace Alrinor.Scanning.View
{
    /// <summary>
    /// Interaction logic for FormatMessageBoxCtrl.xaml
    /// </summary>
    public partial class FormatMessageBoxCtrl : UserControl
    {
        #region Constructor
        public FormatMessageBoxCtrl()
        {
            InitializeComponent();


        }
        #endregion Constructor




    }
}
