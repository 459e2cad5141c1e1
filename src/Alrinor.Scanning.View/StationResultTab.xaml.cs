using System.Windows.Controls;

namespace Alrinor.Scanning.View
{
	/// <summary>
	/// Interaction logic for StationResultTab.xaml
	/// </summary>
	public partial class StationResultTab : UserControl
	{
		/// <summary>
		/// Default constructor of StationResultTab.
		/// </summary>
		public StationResultTab()
		{
			InitializeComponent();
		}
	}
}
