namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Whether the scanner's Wi-Fi joins a network or opens an access point.
    /// </summary>
    public enum WifiConnectionType
    {
        Client,
        AccessPoint
    }
}
