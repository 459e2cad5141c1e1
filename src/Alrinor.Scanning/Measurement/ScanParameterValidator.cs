using System;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// Checks whether the sensor can scan a range scan: window, line counts, quality and resolution of the mode, and the
  /// speeds of the elevation mirror and the azimuth drive that follow from the sampling rate and the point spacings.
  /// </summary>
  public class ScanParameterValidator
  {
    /// <summary>
    /// The most lines a scan can hold in either direction.
    /// </summary>
    public const int MaxLines = 65534;

    /// <summary>
    /// Revolutions per second of the elevation mirror.
    /// </summary>
    private const double MinElevationSpeed = 1.0;
    private const double MaxElevationSpeed = 50.0;

    /// <summary>
    /// The slowest azimuth drive, radians per second: a full turn in four hours.
    /// </summary>
    private const double MinAzimuthSpeed = 2 * Math.PI / (4 * 3600);

    private readonly IQualityCalulations calculations;

    public ScanParameterValidator(ScannerType scannerType)
    {
      calculations = QualityCalulationsFactory.Create(scannerType);
    }

    /// <summary>
    /// Checks the range scans; other activities are valid.
    /// </summary>
    public ValidationStatus ValidateActivity(Activity activity)
    {
      var rangeScan = activity as RangeScan;
      if (rangeScan == null)
        return activity == null ? ValidationStatus.NoActivity : ValidationStatus.Valid;

      return Validate(rangeScan.Window, rangeScan.Distance, rangeScan.AzResolution, rangeScan.ElResolution,
        rangeScan.QualityType ?? QualityType.Invalid, rangeScan.RangeScanMode);
    }

    /// <summary>
    /// Checks the range scan that the setting <paramref name="scanSettingType"/> of <paramref name="scanParameter"/> gives.
    /// </summary>
    public ValidationStatus ValidateScanParameters(ScanParameter scanParameter, ScanSettingType scanSettingType)
    {
      if (scanParameter == null)
        return ValidationStatus.NoActivity;

      var setting = scanParameter.GetScanSetting(scanSettingType);
      return Validate(scanParameter.GetWindow(0.0), setting.Distance, setting.HorizontalResolution, setting.VerticalResolution,
        setting.QualityType, setting.RangeScanMode);
    }

    /// <summary>
    /// Lowers the quality of <paramref name="rangeScan"/> until it is valid; with <paramref name="returnSpeedExt"/>
    /// false only its own quality is checked. Returns whether a valid quality was found.
    /// </summary>
    public bool GetValidRangeScanParameters(RangeScan rangeScan, bool returnSpeedExt)
    {
      if (rangeScan == null)
        throw new ArgumentNullException("rangeScan");

      var family = QualityCalculations.GetFamily(rangeScan.RangeScanMode);
      int index = rangeScan.QualityType.HasValue ? Array.IndexOf(family, rangeScan.QualityType.Value) : -1;
      if (index < 0)
        index = 0;

      for (; index >= 0; index--)
      {
        rangeScan.QualityType = family[index];
        if (ValidateActivity(rangeScan).HasFlag(ValidationStatus.Valid))
          return true;
        if (!returnSpeedExt)
          return false;
      }
      return false;
    }

    /// <summary>
    /// Limits the point spacings of a target scan at <paramref name="elevation"/> to what the mode offers and picks
    /// a quality of the mode that the resolution allows. Returns whether the given values were kept.
    /// </summary>
    public bool GetValidTargetScanParameters(RangeScanMode rangeScanMode, double elevation, ref AngularResolution azResolution,
      ref AngularResolution elResolution, ref QualityType qualityType, bool adaptQuality)
    {
      bool unchanged = true;
      azResolution = Limit(azResolution, rangeScanMode, ref unchanged);
      elResolution = Limit(elResolution, rangeScanMode, ref unchanged);

      var family = QualityCalculations.GetFamily(rangeScanMode);
      int index = Array.IndexOf(family, qualityType);
      if (index < 0)
      {
        if (!adaptQuality)
          return false;
        index = 0;
        unchanged = false;
      }

      var finer = azResolution > elResolution ? azResolution : elResolution;
      while (index > 0 && calculations.GetQualityType(index, finer, rangeScanMode) != family[index])
      {
        if (!adaptQuality)
          return false;
        index--;
        unchanged = false;
      }

      qualityType = family[index];
      return unchanged;
    }

    private static AngularResolution Limit(AngularResolution resolution, RangeScanMode rangeScanMode, ref bool unchanged)
    {
      var at10m = Distance.FromMeters(10.0);
      var highest = new AngularResolution(Distance.FromMeters(rangeScanMode.GetHighestResolution()), at10m);
      var lowest = new AngularResolution(Distance.FromMeters(rangeScanMode.GetLowestResolution()), at10m);
      if (resolution > highest)
      {
        unchanged = false;
        return highest.ReprojectDistance(resolution.Distance);
      }
      if (resolution < lowest)
      {
        unchanged = false;
        return lowest.ReprojectDistance(resolution.Distance);
      }
      return resolution;
    }

    private ValidationStatus Validate(HxWindow window, double distance, double azResolution, double elResolution,
      QualityType qualityType, RangeScanMode rangeScanMode)
    {
      ValidationStatus status = 0;
      if (window == null || window.DeltaAz <= 0 || window.DeltaEl <= 0)
        return ValidationStatus.InvalidWindow;
      if (distance == 0 || double.IsNaN(distance) || azResolution <= 0 || elResolution <= 0)
        return ValidationStatus.InvalidDistance;

      // a negative distance is measured before the scan; the spacings then refer to its magnitude
      distance = Math.Abs(distance);

      int numAz = RangeScan.GetLineCount(distance, azResolution, window.DeltaAz);
      int numEl = RangeScan.GetLineCount(distance, elResolution, window.DeltaEl);
      if (numAz < 2)
        status |= ValidationStatus.NumAzTooLow | ValidationStatus.DistanceError;
      if (numEl < 2)
        status |= ValidationStatus.NumElTooLow | ValidationStatus.DistanceError;
      if (numAz > MaxLines)
        status |= ValidationStatus.TooManyAzimuthPoints | ValidationStatus.HorLinesError;
      if (numEl > MaxLines)
        status |= ValidationStatus.TooManyElevationPoints | ValidationStatus.VertLinesError;

      var elStep = new AngularResolution(Distance.FromMeters(elResolution), Distance.FromMeters(distance));
      var azStep = new AngularResolution(Distance.FromMeters(azResolution), Distance.FromMeters(distance));
      var finer = azStep > elStep ? azStep : elStep;
      int qualityIndex = Array.IndexOf(QualityCalculations.GetFamily(rangeScanMode), qualityType);
      if (qualityIndex < 0)
      {
        status |= ValidationStatus.QualityNotSupported;
      }
      else
      {
        var offered = calculations.GetQualityType(qualityIndex, finer, rangeScanMode);
        if (offered == QualityType.Invalid)
          status |= ValidationStatus.ResolutionNotSupported;
        else if (offered == QualityType.QualityType9M)
          status |= ValidationStatus.QualityOutOfRange;

        double pointsPerRevolution = 2 * Math.PI / elStep.AngleStep.Radian;
        double revolutions = Math.Min(MaxElevationSpeed, ScanParameterHelper.GetSamplingRate(qualityType, rangeScanMode) / pointsPerRevolution);
        if (revolutions < MinElevationSpeed)
          status |= ValidationStatus.ElSpeed | ValidationStatus.MaxSpeedError;
        if (azStep.AngleStep.Radian * revolutions < MinAzimuthSpeed)
          status |= ValidationStatus.AzSpeed | ValidationStatus.ResolutionError;
      }

      return status == 0 ? ValidationStatus.Valid : status;
    }
  }
}
