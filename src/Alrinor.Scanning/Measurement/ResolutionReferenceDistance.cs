namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// Where the resolution of a scan setting is referred to: a given distance or the object scanned.
  /// </summary>
  public enum ResolutionReferenceDistance
  {
    Distance,
    RefDistance,
    DistanceGood,
    Object,
    AtObject,
    Median,
    Medium,
    Corner,
    Far,
    Infinite,
    UseStandardStepSize,
    FullResolutionPerformance_10m,
  }
}
