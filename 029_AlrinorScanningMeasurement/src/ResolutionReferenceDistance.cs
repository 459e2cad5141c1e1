namespace Alrinor.Scanning.Measurement
{
  public enum ResolutionReferenceDistance
  {
  }
}
