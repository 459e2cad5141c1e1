/*
 * Holds optional lower and upper range limits in meters, each with its own switch, as a
 * serialisable value. Equality and the hash cover all four fields, and ToString marks an unapplied
 * limit with a bracket.
 */
using System.Globalization;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// Drops points nearer than <see cref="MinRange"/> or farther than <see cref="MaxRange"/> (meters) where those limits apply.
  /// </summary>
  [DataContract]
  public class RangeFilter
  {
    /// <summary>
    /// One switch for both limits: (0, 1200, false) keeps both values stored but applies neither.
    /// </summary>
    public RangeFilter(double minRange, double maxRange, bool applyRangeFilter)
      : this(minRange, maxRange, applyRangeFilter, applyRangeFilter)
    {
    }

    public RangeFilter(double minRange, double maxRange, bool applyMinRange, bool applyMaxRange)
    {
      MinRange = minRange;
      MaxRange = maxRange;
      ApplyMinRange = applyMinRange;
      ApplyMaxRange = applyMaxRange;
    }

    [DataMember]
    public double MinRange { get; private set; }

    [DataMember]
    public double MaxRange { get; private set; }

    [DataMember]
    public bool ApplyMinRange { get; private set; }

    [DataMember]
    public bool ApplyMaxRange { get; private set; }

    /// <summary>
    /// Whether any limit applies.
    /// </summary>
    public bool ApplyRangeFilter
    {
      get { return ApplyMinRange || ApplyMaxRange; }
    }

    public override bool Equals(object obj)
    {
      var other = obj as RangeFilter;
      // Exact double comparison, so limits that differ only by rounding count as unequal.
      return other != null && MinRange == other.MinRange && MaxRange == other.MaxRange
        && ApplyMinRange == other.ApplyMinRange && ApplyMaxRange == other.ApplyMaxRange;
    }

    public override int GetHashCode()
    {
      // The distinct bits 1 and 2 keep the two switches from cancelling each other in the XOR.
      return MinRange.GetHashCode() ^ MaxRange.GetHashCode() ^ (ApplyMinRange ? 1 : 0) ^ (ApplyMaxRange ? 2 : 0);
    }

    public override string ToString()
    {
      // With min off and max on, 0 and 1200 give "(0m..1200m"; with both off they give
      // "(0m..1200)m".
      return string.Format(CultureInfo.InvariantCulture, "{0}{1}m..{2}{3}m", ApplyMinRange ? "" : "(", MinRange, MaxRange, ApplyMaxRange ? "" : ")");
    }
  }
}
