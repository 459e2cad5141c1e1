/*
 * Loads the control's markup in its constructor. It holds no other logic or state.
 */
namespace Alrinor.Scanning.View
{
	using System.Windows.Controls;
	using Alrinor.Scanning.View.Model;
	using Alrinor.Scanning.View.Infrastructure;

	public partial class TargetInfoViewerCtrl
	{
		#region Constructor
		public TargetInfoViewerCtrl()
		{
			this.InitializeComponent();
		}
		#endregion

	}
}
