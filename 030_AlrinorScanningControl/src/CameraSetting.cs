namespace Alrinor.Scanning.Control
{
    public class CameraSetting
    {
    }
}
