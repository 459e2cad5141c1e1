namespace Alrinor.Scanning.Control
{
    public class WifiConfiguration
    {
    }
}
