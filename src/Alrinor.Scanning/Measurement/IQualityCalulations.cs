using System.Collections.Generic;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// The quality and resolution tables of a scanner type. Resolutions are point spacings at 10 m in meters;
  /// a quality index selects the quality level within the family of a range scan mode.
  /// </summary>
  public interface IQualityCalulations
  {
    IList<double> SupportedResolutionsTable { get; }

    ScanParameterValidator Validator { get; }

    double GetResolution(int resolutionIndex);

    double GetResolution(ResolutionType resolutionType);

    int GetResolutionIdx(double resolutionAt10m);

    /// <summary>
    /// The quality of <paramref name="qualityIndex"/> at <paramref name="resolution"/>: <see cref="QualityType.Invalid"/>
    /// when the index or resolution is not offered in the mode, <see cref="QualityType.QualityType9M"/> when the index is
    /// too high for the resolution.
    /// </summary>
    QualityType GetQualityType(int qualityIndex, AngularResolution resolution, RangeScanMode rangeScanMode);

    QualityType GetQualityType(int qualityIndex, ResolutionType resolutionType, RangeScanMode rangeScanMode);

    int GetQualityIndex(ScanSetting scanSetting);

    int GetQualityIndex(QualityType qualityType, double resolutionAt10m, RangeScanMode rangeScanMode);

    int GetQualityIndex(QualityType qualityType, ResolutionType resolutionType, RangeScanMode rangeScanMode);
  }
}
