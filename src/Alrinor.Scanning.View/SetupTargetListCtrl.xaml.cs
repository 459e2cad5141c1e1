using System.Windows;
using System.Windows.Controls;

namespace Alrinor.Scanning.View
{
	/// <summary>
	/// Interaction logic for SetupTargetListCtrl.xaml
	/// </summary>
	public partial class SetupTargetListCtrl : UserControl
	{
		/// <summary>
		/// Default constructor for the SetupTargetListCtrl.
		/// </summary>
		public SetupTargetListCtrl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Auto scrolls the data grid to the selected cell.
		/// </summary>
		/// <param name="sender">The data grid.</param>
		/// <param name="e">The data.</param>
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			DataGrid grid = sender as DataGrid;

			if (grid != null && grid.SelectedItem != null)
			{
				// Scrolls to the selected cell once the control has been rendered.
				grid.ScrollIntoView(grid.SelectedItem);
			}
		}
	}
}
