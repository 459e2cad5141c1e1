namespace Alrinor.Scanning.Control
{
    public class WakeUpSessionConfiguration
    {
    }
}
