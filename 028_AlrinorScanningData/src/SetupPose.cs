namespace Alrinor.Scanning.Data
{
    public class SetupPose
    {
    }
}
