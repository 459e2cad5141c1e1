namespace Alrinor.Scanning.Data
{
    public class BacksightDefinition
    {
    }
}
