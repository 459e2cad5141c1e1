namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// The field a scan or image covers. The parts name one field type differently from file to file; the names
  /// after CombineScanImage are those other names, equal to the type they stand for.
  /// </summary>
  public enum FieldOfViewType
  {
    /// <summary>The full field: a full turn, between the scan parameters' target-all top and bottom.</summary>
    MaximumByHardware,
    /// <summary>A window (the custom field of view, a window of the scanner API, a fence); a double scan scans it on each face.</summary>
    SquareOrIrregular,
    /// <summary>A window in the setup's frame, its elevation turned over when the setup is upside down.</summary>
    IntersectedWithSetup,
    Home,
    CombineScanImage,
    Full = MaximumByHardware,
    All = MaximumByHardware,
    Usual = MaximumByHardware,
    Max180 = MaximumByHardware,
    Custom = SquareOrIrregular,
    Window = SquareOrIrregular,
    UserDefined = SquareOrIrregular,
    Panorama = SquareOrIrregular,
    Object = SquareOrIrregular,
    Fence = SquareOrIrregular,
    FenceQuick = SquareOrIrregular,
  }
}
