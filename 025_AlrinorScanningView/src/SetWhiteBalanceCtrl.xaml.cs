using System.Windows;
using System.Windows.Controls;
using Alrinor.Scanning.Model;
using Alrinor.Scanning.Resource;
using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.ViewModel.Actions;
using Alrinor.Scanning.ViewModel.Commands;
using Alrinor.Scanning.ViewModel.Support;
using Alrinor.Scanning.ViewModel.Widgets;
using Alrinor.Scanning.Model.S3Input;

namespace Alrinor.Scanning.View
{
	/// <summary>
	/// Control to enter configuration parameters for the white balance task.
	/// </summary>
	public partial class SetWhiteBalanceCtrl : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public SetWhiteBalanceCtrl()
		{
			InitializeComponent();
		}
	}
}
