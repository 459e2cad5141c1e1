namespace Alrinor.Scanning.Data
{
    public class TraverseSetup
    {
    }
}
