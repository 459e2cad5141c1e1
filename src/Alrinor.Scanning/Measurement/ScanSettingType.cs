/*
 * Names which setting ScanParameter.GetScanSetting returns, as
 * ScanParameterValidator.ValidateScanParameters uses it before checking that setting's range scan.
 */
namespace Alrinor.Scanning.Measurement
{
  public enum ScanSettingType
  {
    Default,
    Standard,
    Custom,
    DetailScanSetting,
    Overview,
    OverviewNonExtendedMode,
    OverviewExtendedMode,
    Combined,
    Normal,
    Fine,
    High,
    ResolutionStandard,
    ResolutionCustom,
    RangeScanMode,
    ProfileSettingScanMode,
  }
}
