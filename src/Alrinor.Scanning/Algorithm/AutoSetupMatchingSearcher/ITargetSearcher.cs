using System.Collections.Generic;

namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
  /// <summary>
  /// Interface for an algorithm which searches a set of <see cref="IPointToFind"/>
  /// </summary>
  public interface ITargetSearcher : INewTempName
  {
    /// <summary>
    /// Searches the database for the points corresponding to the measured targets.
    /// </summary>
    /// <param name="measuredTargets">Points to find in database</param>
    /// <returns>Nearest points for each point to find</returns>
    ITargetSearchResult FindCorrespondingTargets(IList<IPointToFind> measuredTargets);
  }
}
