namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// The user's Bluetooth setting.
    /// </summary>
    public enum BluetoothSwitch
    {
        NotSet,
        BluetoothOff,
        BluetoothOn,
        BluetoothAutomatic
    }
}
