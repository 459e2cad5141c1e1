using System.Windows.Controls;
using Alrinor.Scanning.Infrastructure;
using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.View.Setup.TaskParameterTabs;
using Alrinor.Scanning.ViewModel.Actions;

namespace Alrinor.Scanning.View
{
	/// <summary>
	/// Interaction logic for SetupTargetPickingCtrl.xaml
	/// </summary>
	public partial class SetupTargetPickingCtrl : UserControl
	{
		public SetupTargetPickingCtrl()
		{
			InitializeComponent();
		}
	}
}
