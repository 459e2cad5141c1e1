namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Defines the programs which can be run in the P-device.
    /// </summary>
    public enum ProgramType
    {
        /// <summary>
        /// The touch test
        /// </summary>
        TouchTest,
        /// <summary>
        /// The vcom screen
        /// </summary>
        LaunchVcomScreen,
        /// <summary>
        /// Close vcom screen.
        /// </summary>
        CloseVcomScreen
    }
}
