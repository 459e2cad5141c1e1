/*
 * Temperature conditions a lookup table is for; Any is value zero.
 */
namespace Alrinor.Scanning.Measurement
{
  public enum LookupTableTemperature
  {
    Any,
    Normal,
    Cold,
    Warm,
    Low,
    Calibration,
    High,
    LT14Celsius,
    Temperatures20,
  }
}
