namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// The user's Wi-Fi setting.
    /// </summary>
    public enum WifiSwitch
    {
        NotSet,
        WifiOff,
        WifiOn,
        WifiAutomatic
    }
}
