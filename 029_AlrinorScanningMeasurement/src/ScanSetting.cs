namespace Alrinor.Scanning.Measurement
{
  public class ScanSetting
  {
  }
}
