namespace Alrinor.Scanning.Measurement
{
  public class ScanParameter
  {
  }
}
