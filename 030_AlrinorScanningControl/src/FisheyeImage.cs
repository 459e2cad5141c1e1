namespace Alrinor.Scanning.Control
{
    public class FisheyeImage
    {
    }
}
