/*
 * Holds the matches from one target search, in a list created empty and filled by callers.
 */
using System.Collections.Generic;

namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
    public class TargetSearchResult : ITargetSearchResult
    {
        public TargetSearchResult()
        {
            Matches = new List<ITargetSearchMatch>();
        }

        public IList<ITargetSearchMatch> Matches { get; private set; }
    }
}
