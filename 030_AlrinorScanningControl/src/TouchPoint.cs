namespace Alrinor.Scanning.Control
{
    public class TouchPoint
    {
    }
}
