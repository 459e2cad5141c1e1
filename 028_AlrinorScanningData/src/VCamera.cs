namespace Alrinor.Scanning.Data
{
    public class VCamera
    {
    }
}
