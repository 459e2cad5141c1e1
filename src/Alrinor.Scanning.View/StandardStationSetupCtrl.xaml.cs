using System.Windows.Controls;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View
{
	/// <summary>
	/// Interaction logic for StandardStationSetupCtrl.xaml
	/// </summary>
	public partial class StandardStationSetupCtrl : UserControl
	{
		/// <summary>
		/// Default constructor for the StandardStationSetupCtrl.
		/// </summary>
		public StandardStationSetupCtrl()
		{
			this.InitializeComponent();
		}
	}
}
