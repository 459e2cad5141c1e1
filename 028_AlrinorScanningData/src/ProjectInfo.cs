namespace Alrinor.Scanning.Data
{
    public class ProjectInfo
    {
    }
}
