using System.Windows;
using System.Windows.Controls;
using Alrinor.Scanning.View.Model;

namespace Alrinor.Scanning.View
{
    /// <summary>
    /// Interaction logic for ManageCtrl.xaml
    /// </summary>
    public partial class ManageCtrl : UserControl
    {
        #region CTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageCtrl"/> class.
        /// </summary>
        public ManageCtrl()
        {
            InitializeComponent();

            
        }
        #endregion

        /// <summary>
        /// Selected Item access
        /// </summary>
        /// <param name="sender">O b j e c t </param>
        /// <param name="e">R o u t e d E v e n t A r g s </param>
        private void dataGrid_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            var dg = sender as DataGrid;
            if (dg == null || dg.SelectedItem == null)
                return;
            dg.ScrollIntoView(dg.SelectedItem);
        }
    }
}
