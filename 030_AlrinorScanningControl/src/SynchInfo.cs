namespace Alrinor.Scanning.Control
{
    public class SynchInfo
    {
    }
}
