namespace Alrinor.Scanning.Measurement
{
  public class QualityCalulationsFactory
  {
  }
}
