namespace Alrinor.Scanning.Measurement
{
  public class HxWindow
  {
  }
}
