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
        case RangeScanMode.Short:
          return QualityCalculations.ResolutionTable[5];
        default:
          return QualityCalculations.ResolutionTable[QualityCalculations.ResolutionTable.Length - 1];
      }
    }

    /// <summary>
    /// The coarsest point spacing the mode allows.
    /// </summary>
    public static double GetLowestResolution(this RangeScanMode rangeScanMode)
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
    /// Fits the quality of a scan to the point spacing it has at its (measured) distance, as the scan settings do:
    /// the quality of <paramref name="qualityIndex"/>, lowered while the scanner offers it only at coarser spacings.
    /// A quality the scanner does not offer at all leaves the scan's own.
    /// </summary>
    public static void FindCorrectParameters(Alrinor.Scanning.Data.RangeScan rangeScan, int qualityIndex, ScannerType scannerType)
    {
      var calculations = QualityCalulationsFactory.Create(scannerType);
      var resolution = new AngularResolution(Distance.FromMeters(rangeScan.ElResolution), Distance.FromMeters(rangeScan.Distance));
      while (qualityIndex > 0 && calculations.GetQualityType(qualityIndex, resolution, rangeScan.RangeScanMode) == QualityType.QualityType9M)
        qualityIndex--;

      var qualityType = calculations.GetQualityType(qualityIndex, resolution, rangeScan.RangeScanMode);
      if (qualityType != QualityType.Invalid)
        rangeScan.QualityType = qualityType;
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
