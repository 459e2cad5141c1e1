using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// A point spacing given as a distance step at a reference distance; the angle step is step / distance.
  /// Compared as resolutions: the smaller angle step is the higher (greater) resolution.
  /// </summary>
  [DataContract]
  public struct AngularResolution : IEquatable<AngularResolution>
  {
    /// <summary>
    /// The reference distance of a resolution given by its angle alone.
    /// </summary>
    private static readonly Distance UnitDistance = Distance.FromMeters(1.0);

    [DataMember]
    private readonly double distanceStepMeters;

    [DataMember]
    private readonly double distanceMeters;

    public AngularResolution(Distance distanceStep, Distance distance)
    {
      if (distance.Meters <= 0)
        throw new ArgumentOutOfRangeException("distance");
      distanceStepMeters = distanceStep.Meters;
      distanceMeters = distance.Meters;
    }

    public AngularResolution(Angle angleStep)
      : this(Distance.FromMeters(angleStep.Radian * UnitDistance.Meters), UnitDistance)
    {
    }

    public AngularResolution(AngularResolution other)
      : this(other.DistanceStep, other.Distance)
    {
    }

    public Distance DistanceStep
    {
      get { return Distance.FromMeters(distanceStepMeters); }
    }

    public Distance Distance
    {
      get { return Distance.FromMeters(distanceMeters); }
    }

    public Angle AngleStep
    {
      get { return Angle.FromRadian(distanceStepMeters / distanceMeters); }
    }

    /// <summary>
    /// The same angle step expressed at <paramref name="distance"/>.
    /// </summary>
    public AngularResolution ReprojectDistance(Distance distance)
    {
      return new AngularResolution(Distance.FromMeters(AngleStep.Radian * distance.Meters), distance);
    }

    public static bool operator >(AngularResolution a, AngularResolution b)
    {
      return a.AngleStep < b.AngleStep;
    }

    public static bool operator <(AngularResolution a, AngularResolution b)
    {
      return a.AngleStep > b.AngleStep;
    }

    public static bool operator >=(AngularResolution a, AngularResolution b)
    {
      return a.AngleStep <= b.AngleStep;
    }

    public static bool operator <=(AngularResolution a, AngularResolution b)
    {
      return a.AngleStep >= b.AngleStep;
    }

    public bool Equals(AngularResolution other)
    {
      return AngleStep == other.AngleStep;
    }

    public override bool Equals(object obj)
    {
      return obj is AngularResolution && Equals((AngularResolution)obj);
    }

    public override int GetHashCode()
    {
      return AngleStep.GetHashCode();
    }

    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, "{0:0.0###}mm@{1:0.##}m", distanceStepMeters * 1000, distanceMeters);
    }
  }
}
