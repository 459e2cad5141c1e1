namespace Alrinor.Scanning.View
{
    using System.Windows.Input;
    using Alrinor.Scanning.View.Infrastructure;

    /// <summary>
    /// Defines the custom simulator commands
    /// </summary>
    public static class SimulatorCommands
    {
        /// <summary>
        /// Exit program command
        /// </summary>
        public static ICommand Exit = new RoutedCommand("Exit", typeof(Commands));

        /// <summary>
        /// Disconnect instruments command
        /// </summary>
        public static ICommand Disconnect = new RoutedCommand("Disconnect", typeof(Commands));

        /// <summary>
        /// Start simulation mode command
        /// </summary>
        public static ICommand StartSimulator = new RoutedCommand("StartSimulator", typeof(Commands));

        /// <summary>
        /// Stop smulating instruments command
        /// </summary>
        public static ICommand StopSimulator = new RoutedCommand("StoptSimulator", typeof(Commands));

        /// <summary>
        /// Start remote data upload command
        /// </summary>
        public static ICommand StartStorageServer = new RoutedCommand("StartStorageServer", typeof(Commands));

        /// <summary>
        /// Stop remote data upload command
        /// </summary>
        public static ICommand StopStorageServer = new RoutedCommand("StoptStorageServer", typeof(Commands));

        /// <summary>
        /// Open menu dialog command
        /// </summary>
        public static ICommand OpenMenuDialog = new RoutedCommand("OpenMenuDialog", typeof(Commands));

        /// <summary>
        /// Toggle developer mode command
        /// </summary>
        public static ICommand SwitchDeveloperMode = new RoutedCommand("SwitchDeveloperMode", typeof(Commands));
    }
}
