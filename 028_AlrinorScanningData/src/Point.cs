namespace Alrinor.Scanning.Data
{
    public class Point
    {
    }
}
