namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Whether an unattended wake-up session is armed.
    /// </summary>
    public enum WakeUpSwitch
    {
        Off,
        WAITING
    }
}
