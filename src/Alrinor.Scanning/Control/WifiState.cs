namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// State of the Wi-Fi interface.
    /// </summary>
    public enum WifiState
    {
        Unknown,
        On,
        Connected,
        Disabled,
        Failure
    }
}
