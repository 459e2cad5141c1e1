using System.Windows;
using System.Windows.Controls;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View
{
	/// <summary>
	/// Interaction logic for ForesightDefinitionCtrl.xaml
	/// </summary>
	public partial class ForesightDefinitionCtrl : UserControl
	{
		/// <summary>
		/// Default constructor for the ForesightDefinitionCtrl.
		/// </summary>
		public ForesightDefinitionCtrl()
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
