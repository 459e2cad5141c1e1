using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
  /// <summary>
  /// Part of the resulting <see cref="ITargetSearchMatch"/> which indicates each DB entry which
  /// could correspond to a measured target
  /// </summary>
  public interface IMatchPoint
  {
    /// <summary>
    /// The db-point
    /// </summary>
    Point Point { get; }

    /// <summary>
    /// The db-point as an <see cref="IVector3D"/>.
    /// </summary>
    IVector3D AsVector { get; }

    /// <summary>
    /// Name of the target in teh database
    /// </summary>
    string Name { get; }
  }
}
