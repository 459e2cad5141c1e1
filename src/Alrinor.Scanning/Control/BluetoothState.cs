namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// State of the Bluetooth interface.
    /// </summary>
    public enum BluetoothState
    {
        Unknown,
        NotAvailable,
        Off,
        On,
        Connected,
        Disabled,
        WifiSwitchedOndBluetoothOff,
        Failure
    }
}
