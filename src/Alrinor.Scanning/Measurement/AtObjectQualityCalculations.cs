using System;
using System.Linq;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// Resolutions of detail scans given as point spacings on the object (in meters) rather than at 10 m.
  /// </summary>
  public static class AtObjectQualityCalculations
  {
    private static readonly double[] ResolutionTable = { 0.1, 0.05, 0.02, 0.01, 0.005, 0.002, 0.001 };

    private const double MinResolutionAt10m = 0.0004;
    private const double MaxResolutionAt10m = 0.1;

    public static double GetResolution(int resolutionIndex)
    {
      return ResolutionTable[Math.Max(0, Math.Min(resolutionIndex, ResolutionTable.Length - 1))];
    }

    /// <summary>
    /// The index of the table spacing nearest to <paramref name="resolution"/>.
    /// </summary>
    public static int GetResolutionIndex(double resolution)
    {
      return QualityCalculations.GetNearestIndex(ResolutionTable, resolution);
    }

    /// <summary>
    /// The index of the table spacing nearest to <paramref name="resolution"/>, moved until that spacing on an object
    /// at <paramref name="distance"/> meters lies between 0.4 mm and 100 mm at 10 m.
    /// </summary>
    public static int AdjustResolutionIndex(double resolution, double distance)
    {
      int index = GetResolutionIndex(resolution);
      if (distance <= 0)
        return index;
      while (index > 0 && ResolutionTable[index] * 10.0 / distance < MinResolutionAt10m)
        index--;
      while (index < ResolutionTable.Length - 1 && ResolutionTable[index] * 10.0 / distance > MaxResolutionAt10m)
        index++;
      return index;
    }

    /// <summary>
    /// The finest table spacing that keeps <paramref name="lineCount"/> lines of <paramref name="resolution"/>
    /// within the 65534 lines a scan can hold; the coarsest spacing when none does.
    /// </summary>
    public static double GetMaximalValidResolution(double resolution, int lineCount)
    {
      double minimal = lineCount * resolution / ScanParameterValidator.MaxLines;
      foreach (var step in ResolutionTable.Reverse())
      {
        if (step >= minimal)
          return Math.Max(step, resolution);
      }
      return ResolutionTable[0];
    }

    /// <summary>
    /// The next coarser table spacing after <paramref name="resolution"/>; the resolution itself at the end of the table.
    /// </summary>
    public static double GetNextValidResolution(double resolution, double distance)
    {
      foreach (var step in ResolutionTable.Reverse())
      {
        if (step > resolution + 1e-9)
          return step;
      }
      return resolution;
    }

    /// <summary>
    /// The quality one index lower than <paramref name="qualityType"/> at the given resolution; index 0 stays.
    /// </summary>
    public static QualityType GetNextLowerQualityType(IQualityCalulations calculations, double resolution, double distance, QualityType qualityType, RangeScanMode rangeScanMode)
    {
      var normalized = ScanSetting.GetNormalizedResolution(resolution, distance);
      int index = calculations.GetQualityIndex(qualityType, normalized.DistanceStep.Meters, rangeScanMode);
      return calculations.GetQualityType(Math.Max(0, index - 1), normalized, rangeScanMode);
    }
  }
}
