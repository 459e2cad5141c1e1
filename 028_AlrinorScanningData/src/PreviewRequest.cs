namespace Alrinor.Scanning.Data
{
    public class PreviewRequest
    {
    }
}
