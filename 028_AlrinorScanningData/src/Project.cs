namespace Alrinor.Scanning.Data
{
    public class Project
    {
    }
}
