namespace Alrinor.Scanning.Control
{
    public class MemoryHistoryRequest
    {
    }
}
