namespace Alrinor.Scanning.Control
{
    public class LookupTableFileInfo
    {
    }
}
