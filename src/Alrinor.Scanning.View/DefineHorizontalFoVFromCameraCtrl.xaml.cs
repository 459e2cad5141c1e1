/*
 * Builds the control from its markup in the constructor. No further logic or state lives here.
 */
namespace Alrinor.Scanning.View
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    using Alrinor.Scanning.View.Infrastructure;
    using Alrinor.Scanning.View.Model;

	public partial class DefineHorizontalFoVFromCameraCtrl
	{
		#region Constructor

		public DefineHorizontalFoVFromCameraCtrl()
		{
			this.InitializeComponent();
		}

		#endregion
	}
}
