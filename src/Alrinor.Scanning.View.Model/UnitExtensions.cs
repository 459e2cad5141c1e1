/*
 * Formats a distance as a number with the chosen count of decimals plus a unit suffix, for meters,
 * international feet or US survey feet; any other unit throws InvalidEnumArgumentException.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Model
{
  public static class UnitExtensions
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string ToString(this Distance distance, UnitDecimals decimals, DistanceUnit unit)
    {
      // The doubled braces survive this first Format, so 3 decimals give the format "{0:F3} {1}".
      string format = string.Format("{{0:F{0}}} {{1}}", (object) (int) decimals);
      switch (unit)
      {
        case DistanceUnit.Meter:
          return string.Format(format, (object) distance.Meters, (object) "m");
        case DistanceUnit.FeetInt:
          return string.Format(format, (object) distance.Feet, (object) "fi");
        case DistanceUnit.FeetUS:
          // US survey feet use 3937/1200 feet per meter, so 1200 m gives 3937 ft.
          return string.Format(format, (object) (distance.Meters * 3937 / 1200), (object) "ft");
        default:
          throw new InvalidEnumArgumentException("unit");
      }
    }
  }
}
