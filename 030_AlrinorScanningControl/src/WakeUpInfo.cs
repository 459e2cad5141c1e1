namespace Alrinor.Scanning.Control
{
    public class WakeUpInfo
    {
    }
}
