namespace Alrinor.Scanning.Data
{
    public enum SetupMethod
    {
    }
}
