namespace Alrinor.Scanning.Data
{
    public class Backsight
    {
    }
}
