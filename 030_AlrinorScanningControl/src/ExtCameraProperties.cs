namespace Alrinor.Scanning.Control
{
    public class ExtCameraProperties
    {
    }
}
