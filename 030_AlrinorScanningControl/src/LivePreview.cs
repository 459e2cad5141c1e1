namespace Alrinor.Scanning.Control
{
    public class LivePreview
    {
    }
}
