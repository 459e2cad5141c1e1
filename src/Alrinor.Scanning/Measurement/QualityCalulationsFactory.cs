namespace Alrinor.Scanning.Measurement
{
  public static class QualityCalulationsFactory
  {
    public static IQualityCalulations Create(ScannerType scannerType)
    {
      return new QualityCalculations(scannerType);
    }

    /// <summary>
    /// TSP1000 offers quality levels, the BLK scanners the first family, all others sensitivities.
    /// </summary>
    public static ScanSettingsFamily GetScanSettingsFamily(ScannerType scannerType)
    {
      switch (scannerType)
      {
        case ScannerType.TSP1000:
          return ScanSettingsFamily.Quality;
        case ScannerType.BLK360:
        case ScannerType.BLK360_RGB:
          return ScanSettingsFamily.Family1;
        default:
          return ScanSettingsFamily.Sensitivity;
      }
    }
  }
}
