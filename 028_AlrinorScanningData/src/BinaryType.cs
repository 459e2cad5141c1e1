namespace Alrinor.Scanning.Data
{
    public enum BinaryType
    {
    }
}
