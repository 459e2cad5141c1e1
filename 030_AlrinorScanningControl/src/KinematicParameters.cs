namespace Alrinor.Scanning.Control
{
    public class KinematicParameters
    {
    }
}
