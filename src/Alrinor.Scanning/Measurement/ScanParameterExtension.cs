namespace Alrinor.Scanning.Measurement
{
  public static class ScanParameterExtension
  {
    /// <summary>
    /// Whether the two parameters give the same full-turn (360°) scan: same active setting, settings, field of view
    /// height, image and camera settings; the custom window does not count.
    /// </summary>
    public static bool EqualsRegardingField360(this ScanParameter scanParameter, ScanParameter other)
    {
      if (ReferenceEquals(scanParameter, other))
        return true;
      if (scanParameter == null || other == null)
        return false;

      return scanParameter.ActiveScanSetting == other.ActiveScanSetting
        && scanParameter.StandardScanSetting.ValueEquals(other.StandardScanSetting)
        && scanParameter.CustomScanSetting.ValueEquals(other.CustomScanSetting)
        && scanParameter.DetailScanSetting.ValueEquals(other.DetailScanSetting)
        && scanParameter.TargetAllTop == other.TargetAllTop
        && scanParameter.TargetAllBottom == other.TargetAllBottom
        && scanParameter.ImageResolution == other.ImageResolution
        && Equals(scanParameter.ImageWhiteBalance, other.ImageWhiteBalance)
        && scanParameter.CameraType == other.CameraType
        && Equals(scanParameter.CameraSettingInternal, other.CameraSettingInternal)
        && Equals(scanParameter.CameraSettingExternal, other.CameraSettingExternal)
        && Equals(scanParameter.MinMaxFilter, other.MinMaxFilter);
    }
  }
}
