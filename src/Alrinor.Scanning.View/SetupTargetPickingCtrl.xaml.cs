using System.Windows.Controls;
using Alrinor.Scanning.View.Infrastructure;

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
