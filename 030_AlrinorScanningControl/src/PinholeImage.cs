namespace Alrinor.Scanning.Control
{
    public class PinholeImage
    {
    }
}
