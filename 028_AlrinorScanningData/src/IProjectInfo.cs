namespace Alrinor.Scanning.Data
{
    public interface IProjectInfo
    {
    }
}
