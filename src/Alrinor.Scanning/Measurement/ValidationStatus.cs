using System;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// Result of a scan parameter check: Valid, or the flags of every fault found (callers test them with HasFlag).
  /// </summary>
  [Flags]
  public enum ValidationStatus : long
  {
    Valid = 1L << 0,
    Busy = 1L << 1,
    NoActivity = 1L << 2,
    SensorError = 1L << 3,
    ScannerError = 1L << 4,
    InvalidDistance = 1L << 5,
    InvalidWindow = 1L << 6,
    WindowTooSmall = 1L << 7,
    FovTooLow = 1L << 8,
    NumAzTooLow = 1L << 9,
    NumElTooLow = 1L << 10,
    QualityNotSupported = 1L << 11,
    QualityOutOfRange = 1L << 12,
    ResolutionNotSupported = 1L << 13,
    ResolutionAzOutOfRange = 1L << 14,
    ResolutionElOutOfRange = 1L << 15,
    ResolutionError = 1L << 16,
    ScanRateNotSupported = 1L << 17,
    TooManyAzimuthPoints = 1L << 18,
    TooManyElevationPoints = 1L << 19,
    TooManyHorizontalLines = 1L << 20,
    TooManyVerticalLines = 1L << 21,
    HorLinesError = 1L << 22,
    VertLinesError = 1L << 23,
    HRes = 1L << 24,
    VRes = 1L << 25,
    AzSpeed = 1L << 26,
    ElSpeed = 1L << 27,
    ElAngle = 1L << 28,
    MaxSpeedError = 1L << 29,
    DistanceError = 1L << 30,
    BeamHitFullsizePrism = 1L << 31,
    BeamInFullsizePrism = 1L << 32,
    // valid as the view models read it: the scan control answers Valid, with a warning's flag where it has one
    EnoughTimePerPoint = Valid,
    EnoughTimePerPointButWarningOutOfFov = Valid | 1L << 34,
    EnoughTimePerPointButWarningResolutionNotSupported = Valid | 1L << 35,
  }
}
