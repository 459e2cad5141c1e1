using System;
using System.Runtime.Serialization;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// The scale correction of measured distances: the atmospheric part from temperature and pressure and the
  /// geometric part from the ground height plus a user-defined part, both in ppm as worked out by
  /// <see cref="ScaleFactorCalculator"/>. The atmospheric part applies to scans and targets, the geometric part
  /// to targets and, with <see cref="ApplyToScans"/>, to scans as well.
  /// </summary>
  [DataContract]
  public class EnvironmentalCorrection : IEquatable<EnvironmentalCorrection>
  {
    private const double ReferenceTemperatureInGradC = 12.0;
    private const double ReferencePressureInMilliBar = 1013.25;

    public EnvironmentalCorrection()
    {
      TemperatureInGradC = ReferenceTemperatureInGradC;
      PressureInMilliBar = ReferencePressureInMilliBar;
      GroundHeight = double.NaN;
      UserDefGeometricCorrectionInPpm = double.NaN;
    }

    /// <summary>
    /// Gets a new correction at the reference atmosphere (12 °C, 1013.25 mbar) with no ground height: scales by 0 ppm.
    /// </summary>
    public static EnvironmentalCorrection LsaCorrection
    {
      get { return new EnvironmentalCorrection(); }
    }

    /// <summary>
    /// Temperature in degrees Celsius.
    /// </summary>
    [DataMember]
    public double TemperatureInGradC { get; set; }

    /// <summary>
    /// Pressure in millibar.
    /// </summary>
    [DataMember]
    public double PressureInMilliBar { get; set; }

    /// <summary>
    /// Ground height in meters; NaN when not given.
    /// </summary>
    [DataMember]
    public double GroundHeight { get; set; }

    /// <summary>
    /// User-defined geometric correction in ppm; NaN when not given.
    /// </summary>
    [DataMember]
    public double UserDefGeometricCorrectionInPpm { get; set; }

    /// <summary>
    /// Atmospheric correction in ppm for <see cref="TemperatureInGradC"/> and <see cref="PressureInMilliBar"/>.
    /// </summary>
    [DataMember]
    public double AtmosphericCorrectionInPpm { get; set; }

    /// <summary>
    /// Geometric correction in ppm: the ground height part plus <see cref="UserDefGeometricCorrectionInPpm"/>.
    /// </summary>
    [DataMember]
    public double GeometricCorrectionInPpm { get; set; }

    /// <summary>
    /// Whether the geometric correction applies to scans too, not only to targets.
    /// </summary>
    [DataMember]
    public bool ApplyToScans { get; set; }

    /// <summary>
    /// Gets whether the correction changes a measured distance.
    /// </summary>
    public bool IsSignificant
    {
      get { return Math.Abs(TargetScaleFactor - 1.0) > 1e-12; }
    }

    public double TargetScaleFactor
    {
      get { return 1.0 + (PpmOrZero(AtmosphericCorrectionInPpm) + PpmOrZero(GeometricCorrectionInPpm)) * 1e-6; }
    }

    /// <summary>
    /// Gets the fitted target center (scanner frame) with its distance from the scanner scaled by the atmospheric
    /// and geometric correction.
    /// </summary>
    public SensorVector GetScaledMeasuredCenter(SensorVector center)
    {
      if (center == null)
      {
        return null;
      }

      return new SensorVector(center.Direction, center.Distance * TargetScaleFactor);
    }

    /// <summary>
    /// Whether the values lie within the ranges the scale factor can be entered in.
    /// </summary>
    public bool IsValid()
    {
      return InRange(TemperatureInGradC, -20.0, 50.0)
        && InRange(PressureInMilliBar, 600.0, 1060.0)
        && (double.IsNaN(GroundHeight) || InRange(GroundHeight, -2000.0, 4000.0))
        && (double.IsNaN(UserDefGeometricCorrectionInPpm) || InRange(UserDefGeometricCorrectionInPpm, -1000.0, 1000.0))
        && !double.IsNaN(AtmosphericCorrectionInPpm) && !double.IsInfinity(AtmosphericCorrectionInPpm)
        && !double.IsNaN(GeometricCorrectionInPpm) && !double.IsInfinity(GeometricCorrectionInPpm);
    }

    public EnvironmentalCorrection CloneT()
    {
      return (EnvironmentalCorrection)MemberwiseClone();
    }

    public bool Equals(EnvironmentalCorrection other)
    {
      if (ReferenceEquals(other, null))
      {
        return false;
      }

      return TemperatureInGradC.Equals(other.TemperatureInGradC)
        && PressureInMilliBar.Equals(other.PressureInMilliBar)
        && GroundHeight.Equals(other.GroundHeight)
        && UserDefGeometricCorrectionInPpm.Equals(other.UserDefGeometricCorrectionInPpm)
        && AtmosphericCorrectionInPpm.Equals(other.AtmosphericCorrectionInPpm)
        && GeometricCorrectionInPpm.Equals(other.GeometricCorrectionInPpm)
        && ApplyToScans == other.ApplyToScans;
    }

    public override bool Equals(object obj)
    {
      return Equals(obj as EnvironmentalCorrection);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        int hash = TemperatureInGradC.GetHashCode();
        hash = (hash * 397) ^ PressureInMilliBar.GetHashCode();
        hash = (hash * 397) ^ GroundHeight.GetHashCode();
        hash = (hash * 397) ^ UserDefGeometricCorrectionInPpm.GetHashCode();
        hash = (hash * 397) ^ AtmosphericCorrectionInPpm.GetHashCode();
        hash = (hash * 397) ^ GeometricCorrectionInPpm.GetHashCode();
        return (hash * 397) ^ ApplyToScans.GetHashCode();
      }
    }

    private static double PpmOrZero(double ppm)
    {
      return double.IsNaN(ppm) ? 0.0 : ppm;
    }

    private static bool InRange(double value, double min, double max)
    {
      return value >= min && value <= max;
    }
  }
}
