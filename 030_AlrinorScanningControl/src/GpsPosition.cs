namespace Alrinor.Scanning.Control
{
    public class GpsPosition
    {
    }
}
