namespace Alrinor.Scanning.Data
{
    public class Setup
    {
    }
}
