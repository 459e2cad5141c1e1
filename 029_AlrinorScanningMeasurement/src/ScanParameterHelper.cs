namespace Alrinor.Scanning.Measurement
{
  public static class ScanParameterHelper
  {
  }
}
