namespace Alrinor.Scanning.Control
{
    public class MemoryHistory
    {
    }
}
