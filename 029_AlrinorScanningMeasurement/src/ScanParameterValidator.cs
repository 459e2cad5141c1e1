namespace Alrinor.Scanning.Measurement
{
  public class ScanParameterValidator
  {
  }
}
