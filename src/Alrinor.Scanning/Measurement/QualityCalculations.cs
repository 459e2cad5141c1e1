using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// The quality tables of one scanner type. Each range scan mode has a family of quality types, one per quality
  /// index (index 0 has the highest sampling rate); the two finest resolutions do not offer the highest indexes.
  /// </summary>
  public class QualityCalculations : IQualityCalulations
  {
    /// <summary>
    /// Point spacings at 10 m in meters, coarsest first (index 0 = Res50mmAt10m … 6 = Res0mm8At10m, as the resolution index is read).
    /// </summary>
    internal static readonly double[] ResolutionTable = { 0.05, 0.025, 0.0125, 0.0063, 0.0031, 0.0016, 0.0008 };

    private static readonly QualityType[] StandardFamily = { QualityType.Fast_30_20Q, QualityType.Fast_30_30Q, QualityType.Fast_30_60Q, QualityType.Fast_40_60Q };
    private static readonly QualityType[] MediumFamily = { QualityType.Standard_20_20Q, QualityType.Standard_20_30Q, QualityType.Standard_20_60Q, QualityType.Standard_30_60Q };
    private static readonly QualityType[] ShortFamily = { QualityType.High_12_20Q, QualityType.High_15_30Q, QualityType.High_20_30Q, QualityType.High_20_60Q };
    private static readonly QualityType[] LongFamily = { QualityType.High_30_20Q, QualityType.High_30_30Q, QualityType.High_30_60Q, QualityType.High_50_60Q };

    private readonly ScannerType scannerType;
    private readonly ReadOnlyCollection<double> supportedResolutions = new ReadOnlyCollection<double>(ResolutionTable);
    private ScanParameterValidator validator;

    public QualityCalculations(ScannerType scannerType)
    {
      this.scannerType = scannerType;
    }

    public IList<double> SupportedResolutionsTable
    {
      get { return supportedResolutions; }
    }

    public ScanParameterValidator Validator
    {
      get { return validator ?? (validator = new ScanParameterValidator(scannerType)); }
    }

    /// <summary>
    /// The quality types of <paramref name="rangeScanMode"/> by quality index.
    /// </summary>
    internal static QualityType[] GetFamily(RangeScanMode rangeScanMode)
    {
      switch (rangeScanMode)
      {
        case RangeScanMode.Medium:
        case RangeScanMode.MediumRange:
          return MediumFamily;
        case RangeScanMode.Short:
          return ShortFamily;
        case RangeScanMode.Long:
        case RangeScanMode.LongRange:
        case RangeScanMode.Extended:
        case RangeScanMode.ExtendedEco:
        case RangeScanMode.ExtendedPrecisionOn:
          return LongFamily;
        default:
          return StandardFamily;
      }
    }

    /// <summary>
    /// The highest quality index offered at resolution index <paramref name="resolutionIndex"/>.
    /// </summary>
    private static int GetMaxQualityIndex(int resolutionIndex)
    {
      return Math.Min(StandardFamily.Length - 1, ResolutionTable.Length - resolutionIndex);
    }

    public double GetResolution(int resolutionIndex)
    {
      return ResolutionTable[Math.Max(0, Math.Min(resolutionIndex, ResolutionTable.Length - 1))];
    }

    public double GetResolution(ResolutionType resolutionType)
    {
      switch (resolutionType)
      {
        case ResolutionType.Res0mm8At10m:
        case ResolutionType.FocusPoint:
          return ResolutionTable[6];
        case ResolutionType.Res1mm6At10m:
          return ResolutionTable[5];
        case ResolutionType.Res3mm1At10m:
          return ResolutionTable[4];
        case ResolutionType.Res6mm3At10m:
        case ResolutionType.Angular5mm:
          return ResolutionTable[3];
        case ResolutionType.Res12mm5At10m:
        case ResolutionType.Angular8mm:
        case ResolutionType.Angular10mm:
          return ResolutionTable[2];
        case ResolutionType.Rest25mmAt10m:
        case ResolutionType.Angular20mm:
          return ResolutionTable[1];
        case ResolutionType.Res50mmAt10m:
        case ResolutionType.Angular30mm:
          return ResolutionTable[0];
        default:
          return ResolutionTable[2];
      }
    }

    /// <summary>
    /// The index of the table resolution nearest to <paramref name="resolutionAt10m"/>.
    /// </summary>
    public int GetResolutionIdx(double resolutionAt10m)
    {
      return GetNearestIndex(ResolutionTable, resolutionAt10m);
    }

    /// <summary>
    /// The index of the entry of <paramref name="table"/> nearest to <paramref name="value"/>, the first of equally near ones.
    /// </summary>
    internal static int GetNearestIndex(double[] table, double value)
    {
      int best = 0;
      for (int i = 1; i < table.Length; i++)
      {
        if (Math.Abs(table[i] - value) < Math.Abs(table[best] - value))
          best = i;
      }
      return best;
    }

    public QualityType GetQualityType(int qualityIndex, AngularResolution resolution, RangeScanMode rangeScanMode)
    {
      var family = GetFamily(rangeScanMode);
      if (qualityIndex < 0 || qualityIndex >= family.Length)
        return QualityType.Invalid;

      double step = resolution.ReprojectDistance(Distance.FromMeters(10.0)).DistanceStep.Meters;
      const double tolerance = 1e-6;
      if (step < rangeScanMode.GetHighestResolution() - tolerance || step > rangeScanMode.GetLowestResolution() + tolerance)
        return QualityType.Invalid;

      if (qualityIndex > GetMaxQualityIndex(GetResolutionIdx(step)))
        return QualityType.QualityType9M;

      return family[qualityIndex];
    }

    public QualityType GetQualityType(int qualityIndex, ResolutionType resolutionType, RangeScanMode rangeScanMode)
    {
      var resolution = new AngularResolution(Distance.FromMeters(GetResolution(resolutionType)), Distance.FromMeters(10.0));
      return GetQualityType(qualityIndex, resolution, rangeScanMode);
    }

    public int GetQualityIndex(ScanSetting scanSetting)
    {
      var normalized = ScanSetting.GetNormalizedResolution(scanSetting.HorizontalResolution, scanSetting.Distance);
      return GetQualityIndex(scanSetting.QualityType, normalized.DistanceStep.Meters, scanSetting.RangeScanMode);
    }

    /// <summary>
    /// The quality index of <paramref name="qualityType"/> in the family of the mode, limited to what the resolution
    /// offers; 0 for a quality type not in the family.
    /// </summary>
    public int GetQualityIndex(QualityType qualityType, double resolutionAt10m, RangeScanMode rangeScanMode)
    {
      int index = Array.IndexOf(GetFamily(rangeScanMode), qualityType);
      if (index < 0)
        return 0;
      return Math.Min(index, GetMaxQualityIndex(GetResolutionIdx(resolutionAt10m)));
    }

    public int GetQualityIndex(QualityType qualityType, ResolutionType resolutionType, RangeScanMode rangeScanMode)
    {
      return GetQualityIndex(qualityType, GetResolution(resolutionType), rangeScanMode);
    }
  }
}
