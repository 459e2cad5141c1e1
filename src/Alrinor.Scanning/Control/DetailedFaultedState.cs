namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Detail of a faulted scanner state, read by the front end to tell the user what failed.
    /// </summary>
    public enum DetailedFaultedState
    {
        None,
        EncoderError,
        MotorError,
        LaserError,
        CommunicationError,
        DampingFault,
        Temperature,
        InitializationFailed,
        FirmwareVersion,
        NeedsFirmwareUpgrade
    }
}
