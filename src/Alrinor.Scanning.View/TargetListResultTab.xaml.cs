/*
 * Code-behind for the target list tab: it loads the XAML layout and, when handed a DataGrid,
 * scrolls to its selected item.
 */
using System.Windows.Controls;
  using System.Windows;

  namespace Alrinor.Scanning.View
  {




    /// <summary>
    /// Interaction logic for TargetListResultTab.xaml
    /// </summary>
    public partial class TargetListResultTab : UserControl
    {
        public TargetListResultTab()
        {
            InitializeComponent();          
        }

        private void dgTargetList_Loaded(object sender, RoutedEventArgs e)
        {
            var d = sender as DataGrid;
            // The as-cast gives null for a sender of another type, so the null checks skip
            // scrolling instead of throwing.
            if (d != null && d.SelectedItem != null)
            {
                d.ScrollIntoView(d.SelectedItem);
            }
        }
    }
}
