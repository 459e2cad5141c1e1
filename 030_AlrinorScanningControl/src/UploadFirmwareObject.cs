namespace Alrinor.Scanning.Control
{
    public class UploadFirmwareObject
    {
    }
}
