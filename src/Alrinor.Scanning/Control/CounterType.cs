namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Counter type of <see cref="IAssemblyControl.GetCounter"/>.
    /// </summary>
    public enum CounterType
    {
        /// <summary>
        /// Line synchronization error counter.
        /// </summary>
        LineSynchError,

        /// <summary>
        ///  Laser trigger. SBpause counter.
        /// </summary>
        SbPauseRequest,

        /// <summary>
        ///  SdScanner hit buffer full error.
        /// </summary>
        BufferOverflow
    }
}
