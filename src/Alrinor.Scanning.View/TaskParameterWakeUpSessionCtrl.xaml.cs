/*
 * Constructs the control by running InitializeComponent on its markup. No handlers, fields or
 * other behaviour are defined here.
 */
namespace Alrinor.Scanning.View
{
    using System.Windows;
    using System.Windows.Controls;

    using Alrinor.Scanning.View.Infrastructure;
    using Alrinor.Scanning.View.Model;


    public partial class TaskParameterWakeUpSessionCtrl
	{
		#region Constructor
		public TaskParameterWakeUpSessionCtrl()
		{
			this.InitializeComponent();
		}

		#endregion
	}
}
