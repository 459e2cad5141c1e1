namespace Alrinor.Scanning.Data
{
    public class PreSelectedSetup
    {
    }
}
