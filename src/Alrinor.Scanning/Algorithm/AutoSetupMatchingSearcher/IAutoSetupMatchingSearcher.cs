/*
 * Declares a searcher that pairs measured 3D points with control points within a search tolerance.
 */
using System;
using System.Collections.Generic;


namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
    public interface IAutoSetupMatchingSearcher
    {
        Version GetVersion();

        IList<IMatch> FindMatches(IList<IVector3D> controlPoints, IList<IVector3D> measuredPoints, SearchTolerance searchTolerance);
    }
}
