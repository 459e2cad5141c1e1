namespace Alrinor.Scanning.Data
{
    public class Preview
    {
    }
}
