namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
  /// <summary>
  /// Represents a point in teh database
  /// </summary>
  public struct DbPoint
  {
    /// <summary>
    /// Point Name
    /// </summary>
    public string Name;
    /// <summary>
    /// Point East
    /// </summary>
    public double Easting;
    /// <summary>
    /// Point North
    /// </summary>
    public double Northing;
    /// <summary>
    /// Point Height
    /// </summary>
    public double Height;
  }
}
