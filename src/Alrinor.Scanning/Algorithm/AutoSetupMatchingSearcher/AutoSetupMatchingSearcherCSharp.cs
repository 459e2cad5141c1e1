/*
 * Matches measured points to control points by comparing segments between points within each set
 * rather than absolute positions. FindMatches resets the shared point lists and tolerances. It
 * then builds every control segment and every search segment, pairs each control segment with each
 * search segment, and keeps pairs whose height and horizontal lengths differ by less than the
 * tolerances. Each kept pair proposes two point correspondences, one per endpoint. Repeated
 * measurement-to-control pairings keep only the lowest score, and the rest are returned sorted by
 * that score, best first. Concurrent calls on one instance share and overwrite the same lists and
 * tolerances.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
    public class AutoSetupMatchingSearcherCSharp : IAutoSetupMatchingSearcher
    {
        #region Fields and constants
        public static readonly int MajorVersion = 1;
        public static readonly int MinorVersion = 0;

        /// <summary>
        /// Tolerances in meters, set by FindMatches; CheckRelativeCondition uses both as strict
        /// upper bounds.
        /// </summary>
        private double _heightTolerance;
        private double _horizontalTolerance;
        private readonly List<IVector3D> _controlPoints = new();
        private readonly List<IVector3D> _searchPoints = new();
        #endregion

        #region Public Methods

        public void AddFromVector(IVector3D v)
        {
            _controlPoints.Add(v);
        }

        public void AddFromSensorVector(IVector3D s)
        {
            _searchPoints.Add(s);
        }

        public IList<IMatch> FindMatches(IList<IVector3D> controlPoints, IList<IVector3D> measuredPoints,
            SearchTolerance searchTolerance)
        {
            // Clearing first means each call sees only its own arguments, never points left from
            // an earlier call or from the single-point Add methods.
            _controlPoints.Clear();
            _searchPoints.Clear();

            AddFromVector(controlPoints);

            AddFromSensorVector(measuredPoints);
            _horizontalTolerance = searchTolerance.PlanimetricTolerance.Meters;
            _heightTolerance = searchTolerance.AltimetricTolerance.Meters;

            // Nothing runs until Filter pulls from the chain: segments are paired, tested and
            // turned into matches as Filter consumes them, then sorted ascending by score.
            return GetFilteredRelMatchContainer(Filter(SortingMatches()))
                .Cast<IMatch>()
                .ToList();
        }

        public Version GetVersion()
        {
            return new(MajorVersion, MinorVersion);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// A line between two points, each identified by its index in the source list; only its
        /// vertical extent and plan length are compared, so it is unaffected by translation or by
        /// rotation about the vertical axis.
        /// </summary>
        public class Segment
        {
            private readonly IVector3D _vecA;
            private readonly IVector3D _vecB;
            public readonly int IndexVectorA;
            public readonly int IndexVectorB;

            public Segment(int segA, int segB, IVector3D vecA, IVector3D vecB)
            {
                IndexVectorA = segA;
                IndexVectorB = segB;
                _vecA = vecA;
                _vecB = vecB;
            }


            public override string ToString()
            {
                return base.ToString() + $" Height: {Height} HorizontalDistance:{HorizontalDistance}";
            }

            #region Properties

            public double Height => Math.Abs(_vecA.Z - _vecB.Z);

            public double HorizontalDistance =>
                Math.Sqrt(Math.Pow(_vecA.X - _vecB.X, 2) + Math.Pow(_vecA.Y - _vecB.Y, 2));

            #endregion
        }

        private sealed class SegmentLongerInHeight : Segment
        {
            public readonly IVector3D LongerVector;
            public readonly IVector3D ShorterVector;

            public SegmentLongerInHeight(int f, int s, IVector3D v, IVector3D aq) : base(f, s, v, aq)
            {
                LongerVector = v;
                ShorterVector = aq;
            }
        }

        /// <summary>
        /// One control segment set against one search segment; the ids are positions in the segment
        /// sequences built by PairBothSets, not point indices.
        /// </summary>
        public class SegmentsPairs
        {
            public readonly Segment ControlSeg;
            public readonly int IdControl;
            public readonly Segment SearchSeg;
            public readonly int IdSearch;

            public SegmentsPairs(int idSearch, Segment searchSeg, int idControl, Segment controlSeg)
            {
                IdSearch = idSearch;
                IdControl = idControl;
                ControlSeg = controlSeg;
                SearchSeg = searchSeg;
            }

            #region PropertyMethod
            public double HeightDelta => Math.Abs(ControlSeg.Height - SearchSeg.Height);

            public double HorizontalDelta => Math.Abs(ControlSeg.HorizontalDistance - SearchSeg.HorizontalDistance);
            #endregion
        }

        /// <summary>
        /// Both deltas must be strictly under their tolerance, so a zero tolerance rejects every
        /// pair.
        /// </summary>
        private bool CheckRelativeCondition(SegmentsPairs f)
        {
            return f.HorizontalDelta < _horizontalTolerance && f.HeightDelta < _heightTolerance;
        }

        /// <summary>
        /// Candidate correspondence that carries the segment deltas that produced it; GetAbsSum is
        /// its score, and lower means a closer fit.
        /// </summary>
        public class MatchVerbose : Match
        {
            public readonly double DHight;
            public readonly double DHorz;
            private readonly SegmentsPairs SegmentPair;

            public MatchVerbose(int meas, int controlP, double dHight, double dHorz, SegmentsPairs f) : base(meas, controlP)
            {
                DHight = dHight;
                DHorz = dHorz;
                SegmentPair = f;
            }

            public double GetAbsSum => Math.Abs(DHight) + Math.Abs(DHorz);

            public override string ToString()
            {
                return base.ToString() + $" d:{GetAbsSum}";
            }
        }

        public enum ContSearch
        {
            Control,
            Search
        }

        /// <summary>
        /// Builds one segment per unordered point pair, n(n-1)/2 for n points, passing the lower
        /// point first so that endpoint A is the lower one and endpoints line up by height across
        /// both sets. Example: point 0 at Z=12 and point 1 at Z=10 give IndexVectorA 1 and
        /// IndexVectorB 0.
        /// </summary>
        private IEnumerable<SegmentLongerInHeight> DeclareHeightSegments(ContSearch useControlPoints)
        {
            var container = useControlPoints == ContSearch.Search
                ? _searchPoints.Cast<IVector3D>().ToList()
                : _controlPoints;

            var n = container.Count();
            for (var i = 0; i < n; i++)
            {
                for (var j = i + 1; j < n; j++)
                {
                    var vecA = container[i];
                    var vecB = container[j];

                    // When two search points are nearly level, which one is lower is unreliable,
                    // so both orientations are yielded and both endpoint assignments get tested;
                    // control segments never get this doubling.
                    if (useControlPoints == ContSearch.Search && Math.Abs(vecA.Z - vecB.Z) < _heightTolerance)
                    {
                        yield return new SegmentLongerInHeight(j, i, vecB, vecA);
                        yield return new SegmentLongerInHeight(i, j, vecA, vecB);
                        continue;
                    }

                    // Equal heights fall through to the orientation with i first.
                    if (vecA.Z > vecB.Z)
                    {
                        yield return new SegmentLongerInHeight(j, i, vecB, vecA);
                        continue;
                    }

                    yield return new SegmentLongerInHeight(i, j, vecA, vecB);
                }
            }
        }

        private IEnumerable<SegmentsPairs> PairBothSets()
        {
            // Search segments are materialized once because the inner loop enumerates them again
            // for every control segment; the number of pairs is the product of both segment
            // counts.
            var CtrlPointSegments = DeclareHeightSegments(ContSearch.Search).ToArray();

            var idControl = 0;
            foreach (var CtrlPointSegment in DeclareHeightSegments(ContSearch.Control))
            {
                var idSearch = 0;
                foreach (var ctrlPointSegment in CtrlPointSegments)
                {
                    yield return new(idSearch, ctrlPointSegment, idControl, CtrlPointSegment);
                    idSearch++;
                }

                idControl++;
            }
        }

        private IEnumerable<MatchVerbose> SortingMatches()
        {
            // Each accepted pair yields two matches with the same score, one pairing the lower
            // endpoints and one pairing the higher endpoints. Example: control heights 10 and 12
            // against measured heights 5.0 and 7.05 give a height delta of 0.05, so with a 0.1
            // tolerance and a horizontal delta inside its tolerance, measurement 0 maps to control
            // 0 and measurement 1 maps to control 1.
            foreach (var segmentPair in PairBothSets().Where(CheckRelativeCondition))
            {
                var d = segmentPair.HeightDelta;
                var e = segmentPair.HorizontalDelta;
                yield return new(segmentPair.SearchSeg.IndexVectorA, segmentPair.ControlSeg.IndexVectorA, d, e,
                    segmentPair);
                yield return new(segmentPair.SearchSeg.IndexVectorB, segmentPair.ControlSeg.IndexVectorB, d, e,
                    segmentPair);
            }
        }

        /// <summary>
        /// Keeps one match per measurement and control index pair, keyed by Match equality; a later
        /// duplicate replaces the stored one only when its score is strictly lower, so ties keep
        /// the first one seen. Key and value are the same object, which is why the old entry is
        /// removed rather than overwritten.
        /// </summary>
        private IEnumerable<MatchVerbose> Filter(IEnumerable<MatchVerbose> f)
        {
            var resultDict = new Dictionary<Match, MatchVerbose>();
            foreach (var i in f)
            {
                if (resultDict.TryGetValue(i, out var comp))
                {
                    if (i.GetAbsSum < comp.GetAbsSum)
                    {
                        resultDict.Remove(comp);
                        resultDict.Add(i, i);
                    }
                }
                else
                {
                    resultDict.Add(i, i);
                }

            }

            return resultDict.Values;
        }

        private IEnumerable<MatchVerbose> GetFilteredRelMatchContainer(IEnumerable<MatchVerbose> f)
        {
            var containerCandidate = f;
            // Sorting ascending by score puts the best-fitting correspondences first; the sort
            // runs when the caller enumerates, which FindMatches does with ToList.
            return containerCandidate.OrderBy(r => r.GetAbsSum);
        }

        /// <summary>
        /// Appends in enumeration order, so list positions become the indices reported in matches.
        /// </summary>
        private void AddFromSensorVector(IEnumerable<IVector3D> measuredPoints)
        {
            foreach (var v in measuredPoints)
            {
                _searchPoints.Add(v);
            }
        }

        private void AddFromVector(IEnumerable<IVector3D> controlPoints)
        {
            foreach (var v in controlPoints)
            {
                AddFromVector(v);
            }
        }
        #endregion
    }
}
