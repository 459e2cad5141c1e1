using System.Windows.Controls;
using Alrinor.Scanning.BaseModel;
using Alrinor.Scanning.Resource;
using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.ViewModel.IOServices;
using Alrinor.Scanning.ViewModel.Support;
using Alrinor.Scanning.ViewModel.Commands;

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
