namespace Alrinor.Scanning.Control
{
    public class LiveImage
    {
    }
}
