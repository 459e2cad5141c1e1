namespace Alrinor.Scanning.Measurement
{
  public class AngularResolution
  {
  }
}
