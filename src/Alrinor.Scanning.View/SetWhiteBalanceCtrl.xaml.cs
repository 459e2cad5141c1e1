using System.Windows;
using System.Windows.Controls;
using Alrinor.Scanning.View.Infrastructure;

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
