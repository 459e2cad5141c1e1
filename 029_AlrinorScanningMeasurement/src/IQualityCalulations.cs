namespace Alrinor.Scanning.Measurement
{
  public interface IQualityCalulations
  {
  }
}
