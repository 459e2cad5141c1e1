namespace Alrinor.Scanning.Control
{
    public class LogFileInfo
    {
    }
}
