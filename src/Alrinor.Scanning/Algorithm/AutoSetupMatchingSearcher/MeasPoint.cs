namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
  /// <summary>
  /// Represents point measured by the total station
  /// </summary>
  public struct MeasPoint
  {
    /// <summary>
    /// The name of the point
    /// </summary>
    public string Name;

    /// <summary>
    /// Horizontal angle
    /// </summary>
    public double az;

    /// <summary>
    /// Vertical angle
    /// </summary>
    public double vt;

    /// <summary>
    /// Distance
    /// </summary>
    public double dist;

    /// <summary>
    /// Easting coordinate
    /// </summary>
    public double X;

    /// <summary>
    /// Northing coordinate
    /// </summary>
    public double Y;

    /// <summary>
    /// Height coordinate
    /// </summary>
    public double Z;
  }
}
