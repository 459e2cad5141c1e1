using System.Collections.Generic;

namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
  /// <summary>
  /// The result of a <see cref="ITargetSearcher.FindCorrespondingTargets"/> call
  /// </summary>
  public interface ITargetSearchResult
  {
    /// <summary>
    /// The matches found, one per measured target
    /// </summary>
    IList<ITargetSearchMatch> Matches { get; }
  }
}
