namespace Alrinor.Scanning.Control
{
    public class MemoryHistoryGenerator
    {
    }
}
