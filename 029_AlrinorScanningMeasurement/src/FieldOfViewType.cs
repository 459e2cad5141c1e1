namespace Alrinor.Scanning.Measurement
{
  public enum FieldOfViewType
  {
    Full,
    Custom,
    All,
    Window,
    Usual,
    UserDefined,
    SquareOrIrregular,
    Panorama,
    Max180,
    Home,
    Object,
    MaximumByHardware,
    IntersectedWithSetup,
    Fence,
    FenceQuick,
    CombineScanImage,
  }
}
