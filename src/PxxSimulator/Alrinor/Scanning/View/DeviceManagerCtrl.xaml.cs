/*
 * Code-behind for the device manager control, in which a double-click on a device row connects or
 * disconnects that device through a shared command.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.View.ViewModels;

namespace Alrinor.Scanning.View
{
    /// <summary>
    /// Simulator device manager user control
    /// </summary>
    public partial class DeviceManagerCtrl 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceManagerCtrl"/> class.
        /// </summary>
        public DeviceManagerCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Acts on the grid's current item and ends silently if the sender is not a DataGrid or the
        /// item is not a DeviceListItem.
        /// </summary>
        private void DeviceList_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            var dataGrid = sender as DataGrid;
            if (dataGrid == null)
                return;

            var items = dataGrid.CurrentItem as DeviceListItem;
            if (items == null)
                return;

            // A connected item picks Disconnect and any other picks Connect.
            var command = items.Connected ? SimulatorCommands.Disconnect : Commands.Connect;

            // The command runs with a null parameter, and only if it allows execution now.
            if(command != null && command.CanExecute(null))
                command.Execute(null);
        }
    }
}
