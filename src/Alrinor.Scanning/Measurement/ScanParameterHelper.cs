using System;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// Sampling rates (points per second) of the range scan modes and quality types.
  /// </summary>
  public static class ScanParameterHelper
  {
    public static double GetMaximalSamplingRate(RangeScanMode rangeScanMode)
    {
      switch (rangeScanMode)
      {
        case RangeScanMode.Medium:
        case RangeScanMode.MediumRange:
          return 500000;
        case RangeScanMode.Long:
        case RangeScanMode.LongRange:
        case RangeScanMode.Extended:
        case RangeScanMode.ExtendedEco:
        case RangeScanMode.ExtendedPrecisionOn:
          return 250000;
        default:
          return 1000000;
      }
    }

    /// <summary>
    /// The range scan mode whose quality family holds <paramref name="qualityType"/>; Standard for the others.
    /// </summary>
    public static RangeScanMode GetRangeScanMode(QualityType qualityType)
    {
      foreach (var mode in new[] { RangeScanMode.Standard, RangeScanMode.Medium, RangeScanMode.Short, RangeScanMode.Long })
      {
        if (Array.IndexOf(QualityCalculations.GetFamily(mode), qualityType) >= 0)
          return mode;
      }
      return RangeScanMode.Standard;
    }

    /// <summary>
    /// The mode's maximal rate, halved for each quality index above 0.
    /// </summary>
    public static double GetSamplingRate(QualityType qualityType, RangeScanMode rangeScanMode)
    {
      int index = Math.Max(0, Array.IndexOf(QualityCalculations.GetFamily(rangeScanMode), qualityType));
      return GetMaximalSamplingRate(rangeScanMode) / (1 << index);
    }
  }
}
