namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// Resolution limits and kind of a <see cref="RangeScanMode"/>; resolutions are point spacings at 10 m in meters.
  /// </summary>
  public static class RangeScanExtension
  {
    /// <summary>
    /// The finest point spacing the mode allows.
    /// </summary>
    public static double GetHighestResolution(this RangeScanMode rangeScanMode)
    {
      switch (rangeScanMode)
      {
        case RangeScanMode.Long:
        case RangeScanMode.Short:
          return QualityCalculations.ResolutionTable[3];
        default:
          return QualityCalculations.ResolutionTable[0];
      }
    }

    /// <summary>
    /// The coarsest point spacing the mode allows.
    /// </summary>
    public static double GetLowestResolution(this RangeScanMode rangeScanMode)
    {
      switch (rangeScanMode)
      {
        case RangeScanMode.Short:
          return QualityCalculations.ResolutionTable[5];
        default:
          return QualityCalculations.ResolutionTable[QualityCalculations.ResolutionTable.Length - 1];
      }
    }

    public static bool IsExtendedMode(this RangeScanMode rangeScanMode)
    {
      switch (rangeScanMode)
      {
        case RangeScanMode.Extended:
        case RangeScanMode.ExtendedEco:
        case RangeScanMode.ExtendedPrecisionOn:
          return true;
        default:
          return false;
      }
    }
  }
}
