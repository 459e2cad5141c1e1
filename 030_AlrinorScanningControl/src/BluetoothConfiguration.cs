namespace Alrinor.Scanning.Control
{
    public class BluetoothConfiguration
    {
    }
}
