using System.Collections.Generic;

namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
  /// <summary>
  /// Matches are stored readonly, since the user can remove them from the database
  /// </summary>
  public interface ITargetSearchMatch
  {
    /// <summary>
    /// The point which we searched for in the administrations_tmp
    /// </summary>
    IPointToFind TemporaryPoint { get; }

    /// <summary>
    /// Possible control points in the administration which could correspond to our 
    /// <see cref="TemporaryPoint"/>
    /// </summary>
    IList<IMatchPoint> ControlPoints { get; }

    void DropFromDb();
  }
}
