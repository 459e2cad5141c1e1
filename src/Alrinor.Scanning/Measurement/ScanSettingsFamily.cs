namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// How a scanner type offers its scan settings: quality levels, sensitivities, or the first family (BLK).
  /// </summary>
  public enum ScanSettingsFamily
  {
    Family1,
    Quality,
    Sensitivity,
  }
}
